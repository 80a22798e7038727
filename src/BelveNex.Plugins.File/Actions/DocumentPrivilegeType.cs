/*
 * Six privilege settings valued 0 to 5. ForbidAll and AllowAll come first, followed by four named
 * permissions from Print to ModifyContents. Each is tagged with a snake_case Parameter and
 * resource class R, and none has a LabelResource.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum DocumentPrivilegeType
    {
        [EnumMarkup(Parameter = "forbid_all", ResourceClass = typeof(R))]ForbidAll,
        [EnumMarkup(Parameter = "allow_all", ResourceClass = typeof(R))]AllowAll,
        [EnumMarkup(Parameter = "print", ResourceClass = typeof(R))]Print,
        [EnumMarkup(Parameter = "fill_in", ResourceClass = typeof(R))]FillIn,
        [EnumMarkup(Parameter = "modify_annotations", ResourceClass = typeof(R))]ModifyAnnotations,
        [EnumMarkup(Parameter = "modify_contents", ResourceClass = typeof(R))]ModifyContents
    }
}

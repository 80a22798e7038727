/*
 * Two choices, All and Custom, valued 0 and 1, each tagged with a Parameter string and resource
 * class R.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum AttachmentType
    {
        [EnumMarkup(Parameter = "all", ResourceClass = typeof(R))]All,
        [EnumMarkup(Parameter = "custom", ResourceClass = typeof(R))]Custom
    }
}

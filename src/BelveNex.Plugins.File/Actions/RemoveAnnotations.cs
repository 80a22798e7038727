/*
 * Two removal choices tagged with Parameter texts only; the member AnnotTitle carries the text
 * specific rather than its own name.
 */
using BelveNex.Resources.Plugins.File;
using BelveNex.Utilities.UI.Attributes;

namespace BelveNex.Plugins.File.Actions
{
    public enum RemoveAnnotations
    {
        [EnumMarkupAttribute(ResourceClass = typeof(R), Parameter = "all")]
        All,
        [EnumMarkupAttribute(ResourceClass = typeof(R), Parameter = "specific")]
        AnnotTitle
    }
}

/*
 * Two copy permissions, Text (0) and Copy (1), each with a label key, a Parameter string and
 * resource class R.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum CopyAllow
    {
        [EnumMarkup(LabelResource = "EnumLableTextAccess", Parameter = "text", ResourceClass = typeof(R))]Text,
        [EnumMarkup(LabelResource = "EnumLableCopyAccess", Parameter = "copy", ResourceClass = typeof(R))]Copy
    }
}

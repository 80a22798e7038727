/*
 * Gives the two page orientations, each with a LabelResource key and an upper-case Parameter text,
 * unlike the lower-case texts the other enums here use.
 */
using BelveNex.Resources.Plugins.File;
using BelveNex.Utilities.UI.Attributes;

namespace BelveNex.Plugins.File.Actions
{
    public enum PageLayoutTypes
    {
        [EnumMarkupAttribute(ResourceClass = typeof (R), LabelResource = "EnumLabelPageLayoutPortrait", Parameter = "PORTRAIT")]
        Portrait,
        [EnumMarkupAttribute(ResourceClass = typeof (R), LabelResource = "EnumLabelPageLayoutLandscape", Parameter = "LANDSCAPE")]
        Landscape
    }
}

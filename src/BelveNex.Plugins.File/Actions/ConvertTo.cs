/*
 * Five output kinds, Doc, Text, Tiff, JPEG and PNG, valued 0 to 4, each tagged with a
 * LabelResource key, a lowercase Parameter and resource class R. The Text member uses the same
 * label key as ConvertFrom.Text.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum ConvertTo
    {
        [EnumMarkup(LabelResource = "EnumLableCovnertCovnertTodoc", Parameter = "doc", ResourceClass = typeof(R))]Doc,
        [EnumMarkup(LabelResource = "EnumLableCovnertFromText", Parameter = "text", ResourceClass = typeof(R))]Text,
        [EnumMarkup(LabelResource = "EnumLableCovnertToTiff", Parameter = "tiff", ResourceClass = typeof(R))]Tiff,
        [EnumMarkup(LabelResource = "EnumLableCovnertToJPEG", Parameter = "jpeg", ResourceClass = typeof(R))]JPEG,
        [EnumMarkup(LabelResource = "EnumLableCovnertToPNG", Parameter = "png", ResourceClass = typeof(R))]PNG,
    }
}

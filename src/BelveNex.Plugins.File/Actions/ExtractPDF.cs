/*
 * Five extraction modes valued 0 to 4: Text, Page, Image, TextFile and MultipageTiff. Each is
 * tagged with a LabelResource key, a snake_case Parameter such as "text_file" or "multipage_tiff",
 * and resource class R.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum ExtractPDF
    {
        [EnumMarkup(LabelResource = "EnumLabelTextExtract", Parameter = "text", ResourceClass = typeof(R))]Text,
        [EnumMarkup(LabelResource = "EnumLabelPageExtract", Parameter = "page", ResourceClass = typeof(R))]Page,
        [EnumMarkup(LabelResource = "EnumLabelImageExtract", Parameter = "image", ResourceClass = typeof(R))]Image,
        [EnumMarkup(LabelResource = "EnumLabelTextFile", Parameter = "text_file", ResourceClass = typeof(R))]TextFile,
        [EnumMarkup(LabelResource = "EnumLabelMultipageTiff", Parameter = "multipage_tiff", ResourceClass = typeof(R))]MultipageTiff
    }
}

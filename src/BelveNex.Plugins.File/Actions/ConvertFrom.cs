/*
 * Four source kinds, Text, HTMLText, File and HTMLFile, valued 0 to 3, each with a LabelResource
 * key, a Parameter string and resource class R. File's Parameter is "text_file" and HTMLFile's is
 * "html_file".
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum ConvertFrom
    {
        [EnumMarkup(LabelResource = "EnumLableCovnertFromText", Parameter = "text", ResourceClass = typeof(R))]Text,
        [EnumMarkup(LabelResource = "EnumLableCovnertFromHTMLText", Parameter = "html", ResourceClass = typeof(R))]HTMLText,
        [EnumMarkup(LabelResource = "EnumLableCovnertFromFile", Parameter = "text_file", ResourceClass = typeof(R))]File,
        [EnumMarkup(LabelResource = "EnumLableCovnertFromHTMLFile", Parameter = "html_file", ResourceClass = typeof(R))]HTMLFile,
    }
}

/*
 * Five text encodings, ANSI, Unicode, UnicodeBigEndian, UTF8 and ASCII, valued 0 to 4. The first
 * four share label keys and numeric values with FileEncodingType. Here UTF8's Parameter is "utf8"
 * where FileEncodingType uses "utf-8", and only this enum has ASCII.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum EncodingType
    {
        [EnumMarkup(LabelResource = "EnumLabelEncodingANSI", Parameter = "ansi", ResourceClass = typeof(R))]ANSI,
        [EnumMarkup(LabelResource = "EnumLabelEncodingUnicode", Parameter = "unicode", ResourceClass = typeof(R))]Unicode,
        [EnumMarkup(LabelResource = "EnumLabelEncodingUnicodebigEndian", Parameter = "unicodebigendian", ResourceClass = typeof(R))]UnicodeBigEndian,
        [EnumMarkup(LabelResource = "EnumLabelEncodingUTF8", Parameter = "utf8", ResourceClass = typeof(R))]UTF8,
        [EnumMarkup(LabelResource = "EnumLabelEncodingASCII", Parameter = "ascii", ResourceClass = typeof(R))]ASCII
    }
}

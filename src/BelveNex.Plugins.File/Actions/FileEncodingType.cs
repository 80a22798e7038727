/*
 * Four file encodings valued 0 to 3, each tagged with resource class R. Their label keys and
 * Parameters match EncodingType except for UTF8, which uses "utf-8", and there is no ASCII member.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum FileEncodingType
    {
        [EnumMarkup(LabelResource = "EnumLabelEncodingANSI", Parameter = "ansi", ResourceClass = typeof(R))]ANSI,
        [EnumMarkup(LabelResource = "EnumLabelEncodingUnicode", Parameter = "unicode", ResourceClass = typeof(R))]Unicode,
        [EnumMarkup(LabelResource = "EnumLabelEncodingUnicodebigEndian", Parameter = "unicodebigendian", ResourceClass = typeof(R))]UnicodeBigEndian,
        [EnumMarkup(LabelResource = "EnumLabelEncodingUTF8", Parameter = "utf-8", ResourceClass = typeof(R))]UTF8
    }
}

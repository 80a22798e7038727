/*
 * Six checksum kinds, CRC, MD5 and four SHA variants, with implicit values 0 to 5 in the listed
 * order. Each member's markup pairs a LabelResource key, formed as EnumLabel plus the member name,
 * with a lowercase Parameter string, both resolved against resource class R.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum CheckSumType
    {
        [EnumMarkup(LabelResource = "EnumLabelCRC", Parameter = "crc", ResourceClass = typeof(R))]CRC,
        [EnumMarkup(LabelResource = "EnumLabelMD5", Parameter = "md5", ResourceClass = typeof(R))]MD5,
        [EnumMarkup(LabelResource = "EnumLabelSHA1", Parameter = "sha1", ResourceClass = typeof(R))]SHA1,
        [EnumMarkup(LabelResource = "EnumLabelSHA256", Parameter = "sha256", ResourceClass = typeof(R))]SHA256,
        [EnumMarkup(LabelResource = "EnumLabelSHA384", Parameter = "sha384", ResourceClass = typeof(R))]SHA384,
        [EnumMarkup(LabelResource = "EnumLabelSHA512", Parameter = "sha512", ResourceClass = typeof(R))]SHA512
    }
}

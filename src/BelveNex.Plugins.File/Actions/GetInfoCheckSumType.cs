/*
 * Names the checksum choices, from none through CRC, MD5 and the SHA family, each mapped by
 * EnumMarkup to a LabelResource key and a lower-case Parameter text.
 */
using BelveNex.Resources.Plugins.File;
using BelveNex.Utilities.UI.Attributes;

namespace BelveNex.Plugins.File.Actions
{
    public enum GetInfoCheckSumType
    {
        /// <summary>
        /// None is listed first, so it has the value 0 and is what default(GetInfoCheckSumType) or
        /// an unset field holds; the rest follow as 1 to 6 in the order shown, so reordering
        /// changes each member's numeric value.
        /// </summary>
        [EnumMarkupAttribute(ResourceClass = typeof(R), LabelResource = "EnumLabelNoneCheckSum", Parameter = "none")]
        None,
        [EnumMarkupAttribute(ResourceClass = typeof(R), LabelResource = "EnumLabelCRC", Parameter = "crc")]
        CRC,
        [EnumMarkupAttribute(ResourceClass = typeof(R), LabelResource = "EnumLabelMD5", Parameter = "md5")]
        MD5,
        [EnumMarkupAttribute(ResourceClass = typeof(R), LabelResource = "EnumLabelSHA1", Parameter = "sha1")]
        SHA1,
        [EnumMarkupAttribute(ResourceClass = typeof(R), LabelResource = "EnumLabelSHA256", Parameter = "sha256")]
        SHA256,
        [EnumMarkupAttribute(ResourceClass = typeof(R), LabelResource = "EnumLabelSHA384", Parameter = "sha384")]
        SHA384,
        [EnumMarkupAttribute(ResourceClass = typeof(R), LabelResource = "EnumLabelSHA512", Parameter = "sha512")]
        SHA512
    }
    
}

/*
 * Six comparison criteria valued 0 to 5: Size, CRCHash, three date members and Attributes. Each
 * carries a label key formed as EnumLabelCompareFiles plus a suffix, a lowercase Parameter and
 * resource class R. The date Parameters are run together with no separator, for example
 * "creationdate" for CreateDate.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum FileCompareType
    {
        [EnumMarkup(LabelResource = "EnumLabelCompareFilesSize", Parameter = "size", ResourceClass = typeof(R))]Size,
        [EnumMarkup(LabelResource = "EnumLabelCompareFilesCRCHash", Parameter = "crc", ResourceClass = typeof(R))]CRCHash,
        [EnumMarkup(LabelResource = "EnumLabelCompareFilesCreateDate", Parameter = "creationdate", ResourceClass = typeof(R))]CreateDate,
        [EnumMarkup(LabelResource = "EnumLabelCompareFilesModifiedDate", Parameter = "modifieddate", ResourceClass = typeof(R))]ModifiedDate,
        [EnumMarkup(LabelResource = "EnumLabelCompareFilesLastAccessedDate", Parameter = "lastaccesseddate", ResourceClass = typeof(R))]LastAccessedDate,
        [EnumMarkup(LabelResource = "EnumLabelCompareFilesAttributes", Parameter = "attributes", ResourceClass = typeof(R))]Attributes
    }
}

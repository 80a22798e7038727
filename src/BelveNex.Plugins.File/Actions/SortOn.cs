/*
 * Sort keys: file name, creation date, modification date and size. Only FileName has a
 * LabelResource; the two date members use the Parameter strings "creationdate" and
 * "modificationdate".
 */
namespace BelveNex.Plugins.File.Actions
{
    using BelveNex.Plugins.Util;
    using BelveNex.Resources.Plugins.File;
    using System.Xml.Serialization;

    public enum SortOn
    {
        [EnumMarkup( ResourceClass=typeof(R),LabelResource=R.EnumLabelFileName1,  Parameter="filename")]
        FileName,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "creationdate")]
        DateCreated,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "modificationdate")]
        DateModified,
        [EnumMarkup(ResourceClass=typeof(R), Parameter = "size")]
        Size
    }
}

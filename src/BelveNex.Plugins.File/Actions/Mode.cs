/*
 * Selects file, folder or both, using the same label keys and Parameter strings as the first three
 * GetInfoType members, through the AR alias.
 */
namespace BelveNex.Plugins.File.Actions
{
    using AR = BelveNex.Resources.Plugins.File;
    using System.Xml.Serialization;
    using BelveNex.Plugins.Util;
    

    public enum Mode
    {
        [EnumMarkup( ResourceClass=typeof(AR.R),LabelResource=AR.R.EnumLabelFile,  Parameter="file")]
        File,
        [EnumMarkup(ResourceClass = typeof(AR.R), LabelResource = AR.R.EnumLabelFolder, Parameter = "folder")]
        Folder,
        [EnumMarkup(ResourceClass = typeof(AR.R), LabelResource = AR.R.EnumLabelBoth1, Parameter = "both")]
        Both
    }
}

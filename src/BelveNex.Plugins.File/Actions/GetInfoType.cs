/*
 * Picks what to describe: File, Folder, Both or Volume, each with an R label key and a lowercase
 * Parameter.
 */
namespace BelveNex.Plugins.File.Actions
{
    using System.Xml.Serialization;
    using BelveNex.Plugins.Util;
    using BelveNex.Resources.Plugins.File;

    public enum GetInfoType
    {
        [EnumMarkup( ResourceClass=typeof(R),LabelResource=R.EnumLabelFile,  Parameter="file")]
        File,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLabelFolder, Parameter = "folder")]
        Folder,
        /// <summary>
        /// Both reuses the EnumLabelBoth1 key, the same one Mode.Both uses.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLabelBoth1, Parameter = "both")]
        Both,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLabelVolume, Parameter = "volume")]
		Volume
    }
}

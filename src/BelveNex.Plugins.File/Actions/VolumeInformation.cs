/*
 * Lists the volume facts a caller can request, from type, label and file system to user-available,
 * total-available, total and used space.
 */
using System.Xml.Serialization;
using BelveNex.Plugins.Util;
using AR = BelveNex.Resources.Plugins.File;



namespace BelveNex.Plugins.File.Actions
{
    

    /// <summary>
    /// Attributes here put LabelResource before ResourceClass; named attribute arguments can come
    /// in any order, so this changes nothing.
    /// </summary>
    public enum VolumeInformation
    {
        [EnumMarkup(LabelResource = AR::R.EnumLabelVolumeType, ResourceClass = typeof(AR::R), Parameter = "volumetype")]
        VolumeType,
        [EnumMarkup(LabelResource = AR::R.EnumLabelVolumeLabel, ResourceClass = typeof(AR::R), Parameter = "volumelabel")]
        VolumeLabel,
        [EnumMarkup(LabelResource = AR::R.EnumLabelFileSystem, ResourceClass = typeof(AR::R), Parameter = "filesystem")]
        FileSystem,
        [EnumMarkup(LabelResource = AR::R.EnumLabelAvailableSpaceForUser, ResourceClass = typeof(AR::R), Parameter = "availablespaceforuser")]
        AvailableSpaceForUser,
        [EnumMarkup(LabelResource = AR::R.EnumLabelTotalAvailableSpace, ResourceClass = typeof(AR::R), Parameter = "totalavailablespace")]
        TotalAvailableSpace,
        /// <summary>
        /// TotalCapacity's Parameter is "totalsizeofdrive", which does not match the member name.
        /// </summary>
        [EnumMarkup(LabelResource = AR::R.EnumLabelTotalCapacity, ResourceClass = typeof(AR::R), Parameter = "totalsizeofdrive")]
        TotalCapacity,
        [EnumMarkup(LabelResource = AR::R.EnumLabelUserSpace, ResourceClass = typeof(AR::R), Parameter = "usedspace")]
        UsedSpace
    }
}

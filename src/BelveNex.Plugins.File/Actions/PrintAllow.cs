/*
 * Printing permission levels: none, low or high resolution. Low and High use the Parameter strings
 * "low_resolution" and "high_resolution", longer than their member names.
 */
using System.Xml.Serialization;
using BelveNex.Plugins.Util;
using AR = BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Actions
{
    public enum PrintAllow
    {
        [EnumMarkup(ResourceClass = typeof(AR::R), LabelResource = AR::R.EnumLableNonePrint, Parameter = "none")]
        None,
        [EnumMarkup(ResourceClass = typeof(AR::R), LabelResource = AR::R.EnumLableLow, Parameter = "low_resolution")]
        Low,
        [EnumMarkup(ResourceClass = typeof(AR::R), LabelResource = AR::R.EnumLableHigh, Parameter = "high_resolution")]
        High
    }
}

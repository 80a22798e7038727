/*
 * Left, Center and Right alignment choices, each tagged with an R label key and a matching
 * lowercase Parameter string; R is reached through the AR alias.
 */
using System.Xml.Serialization;
using BelveNex.Plugins.Util;
using AR =BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Actions
{
    public enum HorizontalAlignment
    {
        [EnumMarkup(ResourceClass = typeof(AR::R), LabelResource = AR::R.EnumLableLeft, Parameter = "left")]
        Left,
        [EnumMarkup(ResourceClass = typeof(AR::R), LabelResource = AR::R.EnumLableCenter, Parameter = "center")]
        Center,
        [EnumMarkup(ResourceClass = typeof(AR::R), LabelResource = AR::R.EnumLableRight, Parameter = "right")]
        Right
    }
}

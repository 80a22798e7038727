/*
 * Ways to split: in half, per page, even/odd, or at chosen points.
 */
using System.Xml.Serialization;
using BelveNex.Plugins.Util;
using AR = BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Actions
{
    public enum SplitType
    {
        [EnumMarkup(ResourceClass = typeof(AR::R), Parameter = "half")]
        Half,
        /// <summary>
        /// Individual's Parameter is "page" and Custom's is "split_at", so these strings do not
        /// follow the member names.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(AR::R), LabelResource = AR::R.EnumLableIndividual, Parameter = "page")]
        Individual,
        [EnumMarkup(ResourceClass = typeof(AR::R), Parameter = "even_odd")]
        EvenOdd,
        [EnumMarkup(ResourceClass = typeof(AR::R), LabelResource = AR::R.EnumLableCustomSplit, Parameter = "split_at")]
        Custom
    }
}

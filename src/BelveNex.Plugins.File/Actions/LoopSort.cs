/*
 * Ordering choice: None, Ascending or Descending, each with only a lowercase Parameter string and
 * no LabelResource.
 */
namespace BelveNex.Plugins.File.Actions
{
    using System.Xml.Serialization;
    using BelveNex.Plugins.Util;
    using BelveNex.Resources.Plugins.File;

    public enum LoopSort
    {
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "none")]
        None,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "ascending")]
        Ascending,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "descending")]
		Descending
    }
}

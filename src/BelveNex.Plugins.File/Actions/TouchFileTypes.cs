/*
 * Which part of a timestamp to touch: both, date only, or time only, each with a lowercase
 * Parameter string.
 */
namespace BelveNex.Plugins.File.Actions
{
    using BelveNex.Plugins.Util;
    using BelveNex.Resources.Plugins.File;
    using System.Xml.Serialization;

    public enum TouchFileTypes
    {
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "both")]
        Both,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "date")]
        Date,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "time")]
        Time
    }
}

/*
 * Key sizes as X-prefixed members, since identifiers cannot start with digits; each Parameter
 * holds the bare number, e.g. "128".
 */
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.Util;
using System.Xml.Serialization;

namespace BelveNex.Plugins.File.Actions
{
    public enum KeySizeType
    {
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "40")]
        X40,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "128")]
        X128,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "256")]
        X256
    }
}

/*
 * Two choices, Custom and SessionBase; their Parameter strings are "custom" and "session_based",
 * so the second differs from its member name.
 */
namespace BelveNex.Plugins.File.Actions
{
    using BelveNex.Plugins.Util;
    using BelveNex.Resources.Plugins.File;
    using System.Xml.Serialization;

    public enum Provider
    {
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLableImmediate, Parameter = "custom")]
        Custom,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = R.EnumLableSessionBase, Parameter = "session_based")]
        SessionBase
    }

}

/*
 * Three choices, skip, error or touch, each carrying only a lowercase Parameter string.
 */
namespace BelveNex.Plugins.File.Actions
{
    using BelveNex.Plugins.Util;
    using BelveNex.Resources.Plugins.File;
    using System.Xml.Serialization;

    public enum ReadOnlyOptions
    {
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "skip")]
        Skip,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "error")]
        Error,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "touch")]
        Touch
    }
}

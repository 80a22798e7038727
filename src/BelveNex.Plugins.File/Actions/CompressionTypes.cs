/*
 * Eight archive formats valued 0 to 7, each tagged with a Parameter string and resource class R.
 * Some Parameters use characters that a member name cannot hold: TarGzip maps to "tar+gzip" and
 * SevenZip to "7zip".
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum CompressionTypes
    {
        [EnumMarkup(Parameter = "zip", ResourceClass = typeof(R))]Zip,
        [EnumMarkup(Parameter = "jar", ResourceClass = typeof(R))]Jar,
        [EnumMarkup(Parameter = "gzip", ResourceClass = typeof(R))]GZip,
        [EnumMarkup(Parameter = "tar", ResourceClass = typeof(R))]Tar,
        [EnumMarkup(Parameter = "bzip2", ResourceClass = typeof(R))]BZip2,
        [EnumMarkup(Parameter = "tar+gzip", ResourceClass = typeof(R))]TarGzip,
        [EnumMarkup(Parameter = "cab", ResourceClass = typeof(R))]Cab,
        [EnumMarkup(Parameter = "7zip", ResourceClass = typeof(R))]SevenZip
    }
}

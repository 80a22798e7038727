/*
 * Chooses a file or a session as the resource, each with only a Parameter string.
 */
namespace BelveNex.Plugins.File.Actions
{
   using BelveNex.Plugins.Util;
   using BelveNex.Resources.Plugins.File;
   using System.Xml.Serialization;

    public enum ResourceTypeConnection
    {
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "file")]
        File,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "session")]
        Session
    }
}

/*
 * All pages or a custom page selection, each with just a Parameter string.
 */
using BelveNex.Plugins.Util;
using BelveNex.Resources.Plugins.File;
using System.Xml.Serialization;

namespace BelveNex.Plugins.File.Actions
{
    public enum PageType
    {
        [EnumMarkup( ResourceClass=typeof(R),  Parameter="all")]
        All,
        [EnumMarkup( ResourceClass=typeof(R), Parameter= "custom")]
        Custom	
    }
}

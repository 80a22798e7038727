/*
 * Two small enums: HeaderFooter picks header or footer placement, and HeaderFooterType picks text
 * or image content.
 */
using System.Xml.Serialization;
using BelveNex.Plugins.Util;
using AR= BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Actions
{
    public enum HeaderFooter	
    {
        [EnumMarkup(ResourceClass = typeof(AR::R), Parameter = "header")]
        Header,		
        [EnumMarkup(ResourceClass = typeof(AR::R), Parameter = "footer")]
        Footer
    }

    public enum HeaderFooterType
    {
        [EnumMarkup(ResourceClass = typeof(AR::R), Parameter = "text")]
        Text,
        /// <summary>
        /// Image is the only member in this file with a LabelResource; the rest carry just a
        /// Parameter.
        /// </summary>
        [EnumMarkup(ResourceClass = typeof(AR::R), LabelResource = AR::R.EnumLabelImageHeader, Parameter = "image")]
        Image
    }    
}

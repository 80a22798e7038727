/*
 * Remove all signatures or a named one; SignName's Parameter is "specific", not its member name.
 */
namespace BelveNex.Plugins.File.Actions
{
   using BelveNex.Plugins.Util;
   using BelveNex.Resources.Plugins.File;
   using System.Xml.Serialization;
   
   public enum RemoveSignature
   {
       [EnumMarkup(ResourceClass = typeof(R), Parameter = "all")]
       All,
       [EnumMarkup(ResourceClass = typeof(R), Parameter = "specific")]
       SignName
   }
    
}

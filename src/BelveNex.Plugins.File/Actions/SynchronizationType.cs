/*
 * Bidirectional or unidirectional sync; unlike the others here, the attributes set no
 * ResourceClass, only short Parameter strings.
 */
namespace BelveNex.Plugins.File.Actions
{
   using BelveNex.Plugins.Util;
   using BelveNex.Resources.Plugins.File;
   using System.Xml.Serialization;
   
   public enum SynchronizationType
   {
       [EnumMarkup(Parameter = "bi")]
        Bidirectional,
       [EnumMarkup(Parameter = "uni")]
        Unidirectional
   }
}

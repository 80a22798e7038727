/*
 * Lists the five text encodings the Base64 file step can use. Each member maps through EnumMarkup
 * to a lowercase parameter string, with no label resource.
 */
using BelveNex.Core;
using BelveNex.Core.Attributes;
using BelveNex.Utilities.UI.Attributes;
using R = BelveNex.Resources.Plugins.File.R;


namespace BelveNex.Plugins.File.Actions
{
    public enum Base64Encoding
    {
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "ascii")]
        ASCII=0,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "unicode")]
        Unicode = 1,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "utf32")]        
        UTF32 = 2,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "utf7")]
        UTF7 = 3,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "utf8")]
        UTF8 = 4
    }
}

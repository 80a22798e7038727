/*
 * Four encryption levels valued 0 to 3, from AES256 down to RC40. Each carries a label key, an
 * uppercase Parameter such as "AES_256" or "RC4_40", and resource class R.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum EncryptionLevel
    {
        [EnumMarkup(LabelResource = "EnumLableAES256", Parameter = "AES_256", ResourceClass = typeof(R))]AES256,
        [EnumMarkup(LabelResource = "EnumLableAES128", Parameter = "AES_128", ResourceClass = typeof(R))]AES128,
        [EnumMarkup(LabelResource = "EnumLableRC128", Parameter = "RC4_128", ResourceClass = typeof(R))]RC128,
        [EnumMarkup(LabelResource = "EnumLableRC40", Parameter = "RC4_40", ResourceClass = typeof(R))]RC40
    }
}

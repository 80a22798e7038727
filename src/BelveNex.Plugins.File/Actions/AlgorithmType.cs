/*
 * Two members, RC4 and AES, with implicit values 0 and 1, each marked with a Parameter string and
 * resource class R.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum AlgorithmType
    {
        [EnumMarkup(Parameter = "rc4", ResourceClass = typeof(R))]RC4,
        [EnumMarkup(Parameter = "aes", ResourceClass = typeof(R))]AES
    }
}

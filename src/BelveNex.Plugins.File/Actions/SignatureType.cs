/*
 * Signature formats PKCS#1, PKCS#7 and detached PKCS#7; the Parameter strings are "pkcs1", "pkcs7"
 * and "pkcs7_detached", with no LabelResource.
 */
namespace BelveNex.Plugins.File.Actions
{
    using BelveNex.Plugins.Util;
    using BelveNex.Resources.Plugins.File;
    using System.Xml.Serialization;

    public enum SignatureType
    {
        [EnumMarkup( ResourceClass=typeof(R),Parameter="pkcs1")]
        PKCS1,
        [EnumMarkup( ResourceClass=typeof(R), Parameter="pkcs7")]
        PKCS7,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "pkcs7_detached")]
        PKCS7Detached
    }
}

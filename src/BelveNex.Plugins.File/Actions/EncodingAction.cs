/*
 * Lists the two directions, encode and decode, each tagged with a lower-case Parameter text and no
 * LabelResource key.
 */
using BelveNex.Resources.Plugins.File;
using BelveNex.Utilities.UI.Attributes;

namespace BelveNex.Plugins.File.Actions
{
    public enum EncodingAction
    {
        [EnumMarkupAttribute(ResourceClass = typeof(R), Parameter = "encode")]
        Encode,
        [EnumMarkupAttribute(ResourceClass = typeof(R), Parameter = "decode")]
        Decode
    }
}

/*
 * Chooses between byte and char reading; both members carry only a Parameter string, with no
 * LabelResource.
 */
using System;

namespace BelveNex.Plugins.File.Actions
{
    using System.Xml.Serialization;
    using BelveNex.Plugins.Util;
    using BelveNex.Resources.Plugins.File;

    public enum FileReadType
    {
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "byte")]
        Byte,
        [EnumMarkup(ResourceClass = typeof(R), Parameter = "char")]
        Char
    }
}

/*
 * Lists the three save choices, each with a LabelResource key and a lower-case Parameter text;
 * DoNotSave comes first, so it is value 0 and the default of any unset SaveMode.
 */
using BelveNex.Resources.Plugins.File;
using BelveNex.Utilities.UI.Attributes;

namespace BelveNex.Plugins.File.Actions
{
    public enum SaveMode
    {
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = "EnumLabelDoNotSave", Parameter = "donotsave")]
        DoNotSave,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = "EnumLabelUnique", Parameter = "unique")]
        Unique,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = "EnumLabelOverwrite", Parameter = "overwrite")]
        Overwrite
    }
}

/*
 * Chooses whether an activity targets a File (0) or a Folder (1). The rename and touch
 * descriptions branch on this value.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum FileModeOperation
    {
        [EnumMarkup(LabelResource = "EnumLabelFile", Parameter = "file", ResourceClass = typeof(R))] File, 
        [EnumMarkup(LabelResource = "EnumLabelFolder", Parameter = "folder", ResourceClass = typeof(R))] Folder 
    }
}

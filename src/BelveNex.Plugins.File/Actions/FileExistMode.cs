/*
 * Four checks valued 0 to 3, paired as Exist/NotExist and Accessible/NotAccessible. Unlike the
 * other enums here, this file imports the plugin namespace directly instead of aliasing
 * EnumMarkupAttribute.
 */
using BelveNex.Plugins;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Actions
{
    public enum FileExistMode
    {
        [EnumMarkup(LabelResource = "EnumLabelFileExist", Parameter = "exist", ResourceClass = typeof(R))]Exist,
        [EnumMarkup(LabelResource = "EnumLabelFileNotExist", Parameter = "not_exist", ResourceClass = typeof(R))]NotExist,
        [EnumMarkup(LabelResource = "EnumLabelFileAccessible", Parameter = "accessible", ResourceClass = typeof(R))]Accessible,
        [EnumMarkup(LabelResource = "EnumLabelFileNotAccessible", Parameter = "not_accessible", ResourceClass = typeof(R))]NotAccessible
    }
}

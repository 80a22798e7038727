/*
 * Four size units, BYTES through GB, with implicit values 0 to 3 in ascending order of unit. Each
 * member's markup gives a LabelResource key, a lowercase Parameter and resource class R.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;


namespace BelveNex.Plugins.File.Actions
{
    public enum ByteType
    {
        [EnumMarkup(LabelResource = "EnumLabelBytes", Parameter = "bytes", ResourceClass = typeof(R))]BYTES,
        [EnumMarkup(LabelResource = "EnumLabelKB", Parameter = "kb", ResourceClass = typeof(R))]KB,
        [EnumMarkup(LabelResource = "EnumLabelMB", Parameter = "mb", ResourceClass = typeof(R))]MB,
        [EnumMarkup(LabelResource = "EnumLabelGB", Parameter = "gb", ResourceClass = typeof(R))]GB
    }
}

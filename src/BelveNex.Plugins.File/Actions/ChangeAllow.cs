/*
 * Five levels of change permission, None through Extract, valued 0 to 4, each marked with a
 * LabelResource key, a Parameter string and resource class R. Member names and Parameters differ
 * in places: IDR maps to "inset_delete_rotate" and FillForm to "form".
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum ChangeAllow
    {
        [EnumMarkup(LabelResource = "EnumLableNonePrint", Parameter = "none", ResourceClass = typeof(R))]None,
        [EnumMarkup(LabelResource = "EnumLableIDR", Parameter = "inset_delete_rotate", ResourceClass = typeof(R))]IDR,
        [EnumMarkup(LabelResource = "EnumLableFillForm", Parameter = "form", ResourceClass = typeof(R))]FillForm,
        [EnumMarkup(LabelResource = "EnumLableComment", Parameter = "comment", ResourceClass = typeof(R))]Comment,
        [EnumMarkup(LabelResource = "EnumLableExtract", Parameter = "extract", ResourceClass = typeof(R))]Extract,
    }
}

/*
 * Holds two enums: SourceType, choosing PDF or Image with LabelResource keys, and InsertAt,
 * choosing the last or a specific page with Parameter texts only.
 */
using BelveNex.Resources.Plugins.File;
using BelveNex.Utilities.UI.Attributes;

namespace BelveNex.Plugins.File.Actions
{
    public enum SourceType
    {
        [EnumMarkup(ResourceClass = typeof (R), LabelResource = "EnumLabelPage", Parameter = "pdf")]
        PDF,
        [EnumMarkup(ResourceClass = typeof (R), LabelResource = "EnumLabelImageStamp", Parameter = "image")]
        Image
    }

    /// <summary>
    /// LastPage is the first member and so value 0, which means an unset InsertAt holds LastPage.
    /// </summary>
    public enum InsertAt
    {
        [EnumMarkup(ResourceClass = typeof (R), Parameter = "lastpage")]
        LastPage,
        [EnumMarkup(ResourceClass = typeof (R), Parameter = "specificpage")]
        SpecificPage
    }
}

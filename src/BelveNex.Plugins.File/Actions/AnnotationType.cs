/*
 * Lists the annotation kinds a PDF annotation step can choose from. Each kind is tied through
 * EnumMarkup to a label resource in R and to a parameter string.
 */
using BelveNex.Core;
using BelveNex.Core.Attributes;
using BelveNex.Utilities.UI.Attributes;
using R = BelveNex.Resources.Plugins.File.R;

namespace BelveNex.Plugins.File.Actions
{
    /// <summary>
    /// The values are set explicitly and are not consecutive, so reordering the members does not
    /// change any member's value.
    /// </summary>
    public enum AnnotationType
    {
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = "EnumLabelAnnotationText", Parameter = "Text")]
        Text = 0,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = "EnumLabelAnnotationFreeText", Parameter = "FreeText")]
        FreeText = 6,
        [EnumMarkup(ResourceClass = typeof(R), LabelResource = "EnumLabelAnnotationWatermark", Parameter = "Watermark")]
        Watermark = 20,
    }
}

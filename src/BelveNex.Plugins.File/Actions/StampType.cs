/*
 * Stamp sources: text, an image, or a template PDF. Every member has an AR label key, and the
 * Parameter strings are "text", "image" and "template_pdf".
 */
using AR = BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Actions
{
    using BelveNex.Plugins.Util;
    using System.Xml.Serialization;


    public enum StampType
    {
        [EnumMarkup(ResourceClass = typeof(AR.R), LabelResource = AR.R.EnumLabelTextStamp, Parameter = "text")]
        Text,
        [EnumMarkup(ResourceClass = typeof(AR.R), LabelResource = AR.R.EnumLabelImageStamp, Parameter = "image")]
        ImageStamp,
        [EnumMarkup(ResourceClass = typeof(AR.R), LabelResource = AR.R.EnumLabelTemplatePDFEnumb, Parameter = "template_pdf")]
        TemplatePDF
    }
}

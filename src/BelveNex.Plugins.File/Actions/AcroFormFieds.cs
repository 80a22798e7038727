/*
 * Two choices, All and FieldName, each tagged through EnumMarkup with a Parameter string ("all" or
 * "specific") and resource class R.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum AcroFormFileds
    {
        [EnumMarkup(Parameter = "all", ResourceClass = typeof(R))]All,
        [EnumMarkup(Parameter = "specific", ResourceClass = typeof(R))]FieldName
    }
}

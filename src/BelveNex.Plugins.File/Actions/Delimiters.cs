/*
 * Six delimiter choices valued 0 to 5. Compared with CSVDelimiters, this enum adds NewLine and
 * orders its members differently, so a shared name can carry a different value: Tab is 4 here but
 * 2 there.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum Delimiters
    {
        [EnumMarkup(Parameter = "comma", ResourceClass = typeof(R))]Comma,
        [EnumMarkup(Parameter = "newline", ResourceClass = typeof(R))]NewLine,
        [EnumMarkup(Parameter = "semi_colon", ResourceClass = typeof(R))]SemiColon,
        [EnumMarkup(Parameter = "space", ResourceClass = typeof(R))]Space,
        [EnumMarkup(Parameter = "tabulation", ResourceClass = typeof(R))]Tab,
        [EnumMarkup(Parameter = "custom", ResourceClass = typeof(R))]Custom,
    }
}

// Stand-in for the BelveNex host: enum values by their EnumMarkup names and labels.
using System;
using System.Reflection;

namespace BelveNex.Plugins
{
    public static class EnumMarkup
    {
        private static EnumMarkupAttribute Markup(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field == null ? null : field.GetCustomAttribute<EnumMarkupAttribute>();
        }

        /// <summary>The AML value of an enum value: its markup Parameter, else its name.</summary>
        public static string GetParameter(Enum value)
        {
            EnumMarkupAttribute m = Markup(value);
            return m != null && !string.IsNullOrEmpty(m.Parameter) ? m.Parameter : value.ToString();
        }

        public static T Parse<T>(string text, T defaultValue) where T : struct, Enum
        {
            foreach (T value in Enum.GetValues<T>())
            {
                if (string.Equals(GetParameter(value), text, StringComparison.OrdinalIgnoreCase))
                    return value;
            }
            T parsed;
            return Enum.TryParse(text, true, out parsed) ? parsed : defaultValue;
        }

        /// <summary>The label of an enum value: its LabelResource read from the ResourceClass, else its parameter.</summary>
        public static string GetLabel(Enum value)
        {
            EnumMarkupAttribute m = Markup(value);
            if (m == null || string.IsNullOrEmpty(m.LabelResource))
                return GetParameter(value);
            FieldInfo text = m.ResourceClass == null ? null : m.ResourceClass.GetField(m.LabelResource);
            return text != null ? (string)text.GetValue(null) : m.LabelResource;
        }
    }

    public static class EnumExtensions
    {
        public static string GetLabel(this Enum value)
        {
            return EnumMarkup.GetLabel(value);
        }
    }
}

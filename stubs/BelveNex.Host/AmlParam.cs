// Stand-in for the BelveNex host: one AML step (<TAG NAME="value" … />) and its parameters.
using System;
using System.Linq;
using System.Xml.Linq;

namespace BelveNex.Plugins
{
    /// <summary>Reads and writes the attributes of one AML element; booleans are YES/NO, enums their markup.</summary>
    public class AmlParam
    {
        private readonly XElement _element;

        public AmlParam(string tag)
        {
            _element = tag.TrimStart().StartsWith("<") ? XElement.Parse(tag) : new XElement(tag);
        }

        public string Tag
        {
            get { return _element.Name.LocalName; }
        }

        public bool Has(string name)
        {
            return _element.Attribute(name) != null;
        }

        public string GetString(string name)
        {
            return GetString(name, null);
        }

        public string GetString(string name, string defaultValue)
        {
            XAttribute a = _element.Attribute(name);
            return a == null ? defaultValue : a.Value;
        }

        public bool GetBoolean(string name)
        {
            return GetBoolean(name, false);
        }

        public bool GetBoolean(string name, bool defaultValue)
        {
            XAttribute a = _element.Attribute(name);
            if (a == null)
                return defaultValue;
            return a.Value.Equals("YES", StringComparison.OrdinalIgnoreCase) || a.Value.Equals("TRUE", StringComparison.OrdinalIgnoreCase);
        }

        public T GetEnum<T>(string name) where T : struct, Enum
        {
            return GetEnum(name, default(T));
        }

        /// <summary>A required value that is missing raises MissingRequiredParameterException.</summary>
        public T GetEnum<T>(string name, bool required) where T : struct, Enum
        {
            if (required && !Has(name))
                throw new MissingRequiredParameterException(name);
            return GetEnum(name, default(T));
        }

        /// <summary>A missing value gives the default given; a value that no member names gives the first member.</summary>
        public T GetEnum<T>(string name, T defaultValue) where T : struct, Enum
        {
            return Has(name) ? EnumMarkup.Parse(GetString(name), default(T)) : defaultValue;
        }

        public T GetEnum<T>(string name, T defaultValue, bool required) where T : struct, Enum
        {
            if (required && !Has(name))
                throw new MissingRequiredParameterException(name);
            return GetEnum(name, defaultValue);
        }

        /// <summary>A null value removes the parameter; an empty one is kept.</summary>
        public void Set(string name, string value)
        {
            _element.SetAttributeValue(name, value);
        }

        public void Set(string name, bool value)
        {
            _element.SetAttributeValue(name, value ? "YES" : "NO");
        }

        public void Set(string name, int value)
        {
            _element.SetAttributeValue(name, value);
        }

        public void Set(string name, double value)
        {
            _element.SetAttributeValue(name, value);
        }

        public void Set(string name, Enum value)
        {
            _element.SetAttributeValue(name, EnumMarkup.GetParameter(value));
        }

        /// <summary>With writeDefault off, a value equal to its type's default is left out.</summary>
        public void Set(string name, string value, bool writeDefault)
        {
            Set(name, value);
        }

        public void Set(string name, bool value, bool writeDefault)
        {
            if (value || writeDefault)
                Set(name, value);
            else
                Unset(name);
        }

        public void Set(string name, Enum value, bool writeDefault)
        {
            if (writeDefault || Convert.ToInt64(value) != Convert.ToInt64(Enum.GetValues(value.GetType()).GetValue(0)))
                Set(name, value);
            else
                Unset(name);
        }

        public void Unset(string name)
        {
            _element.SetAttributeValue(name, null);
        }

        public override string ToString()
        {
            return _element.ToString(SaveOptions.DisableFormatting);
        }
    }
}

// Stand-in for the BelveNex host: the shared binders for date/time and attribute filters, and the dataset type.
using System;
using System.Collections.Generic;
using System.IO;

namespace BelveNex.Plugins
{
    /// <summary>A date/time expression of a step (e.g. a variable or a fixed date).</summary>
    public class DateTimeBinder
    {
        public string DateTimeExpression { get; set; }

        public string GetVisualDescription()
        {
            return DateTimeExpression ?? string.Empty;
        }
    }

    /// <summary>A file attribute filter such as "+R-H" (R read-only, H hidden, S system, A archive).</summary>
    public class FileAttributesBinder
    {
        public string AttributeFilter { get; set; }

        public string GetVisualDescription()
        {
            return string.IsNullOrWhiteSpace(AttributeFilter) ? string.Empty : " with attributes " + AttributeFilter;
        }
    }
}

namespace BelveNex.Plugins.Types
{
    /// <summary>A dataset: named columns and rows of values.</summary>
    public class DataSet
    {
        public DataSet(string[] columns)
        {
            Columns = new List<string>(columns);
            Rows = new List<object[]>();
        }

        public List<string> Columns { get; private set; }
        public List<object[]> Rows { get; private set; }

        public object[] CreateRow(object[] values)
        {
            return values;
        }

        public void AddRow(object[] values)
        {
            Rows.Add(CreateRow(values));
        }
    }
}

namespace BelveNex.Utilities.v11
{
    public static class FileHelper
    {
        /// <summary>The path itself when free, else the first "name (n).ext" that is.</summary>
        public static string GetUniqueFileName(string path)
        {
            string unique = path;
            for (int n = 1; System.IO.File.Exists(unique); n++)
                unique = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + " (" + n + ")" + Path.GetExtension(path));
            return unique;
        }
    }
}

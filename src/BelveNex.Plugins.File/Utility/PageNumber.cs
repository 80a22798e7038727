/*
 * Turns a page specification string into a list of page numbers, accepting a single number, a
 * comma list, a dash range or a mix such as "1,3-5". GetIntArray splits the text and passes each
 * piece to GetInt, which rejects empty or non-whole values.
 */
using System;
using System.Collections.Generic;

namespace BelveNex.Plugins.File.Utility
{
    public class PageNumber
    {
        public static List<int> GetIntArray(string page)
        {
            var pageList = new List<int>();
            // In a comma list without ranges, "2,7,2" gives [2,7,2], so order and duplicates stay
            // as written.
            if (page.Contains(",") && !page.Contains("-"))
            {
                var parts = page.Split(',');
                foreach (var part in parts)
                {
                    var i = GetInt("Page", part);
                    pageList.Add(i);
                }
            }
            else if (!page.Contains(",") && page.Contains("-"))
            {
                var parts = page.Split('-');
                // Only the first two dash-separated pieces are read, so "1-4-9" is treated as 1 to
                // 4.
                var k = GetInt("Page", parts[0]);
                var j = GetInt("Page", parts[1]);
                // A reversed range such as "5-3" adds nothing rather than failing.
                if (j >= k)
                    for (var i = k; i <= j; i++)
                        pageList.Add(i);
            }
            else if (page.Contains(",") && page.Contains("-"))
            {
                // In the mixed form, "1,3-5" yields [1,3,4,5].
                var parts = page.Split(',');
                foreach (var part in parts)
                {
                    if (part.Contains("-"))
                    {
                        var range = part.Split('-');
                        var k = GetInt("Page", range[0]);
                        var j = GetInt("Page", range[1]);
                        if (j >= k)
                            for (var i = k; i <= j; i++)
                                pageList.Add(i);
                    }
                    else
                    {
                        var i = GetInt("Page", part);
                        pageList.Add(i);
                    }
                }
            }
            else
            {
                var i = GetInt("Page", page);
                pageList.Add(i);
            }

            return pageList;
        }

        public static int GetInt(string paramName, string value)
        {
            if (string.IsNullOrEmpty(value))
                throw new MissingRequiredParameterException(paramName);
            int result;
            // A whole-valued decimal like "4.0" is accepted as 4, while "4.5" throws
            // FormatException. A value beyond the int range makes Convert.ToInt32 throw
            // OverflowException.
            if (decimal.TryParse(value, out var d) && d % decimal.One == decimal.Zero)
                result = Convert.ToInt32(d);
            else
                throw new FormatException(paramName);
            return result;
        }
    }
}

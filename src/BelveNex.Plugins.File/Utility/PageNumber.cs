using System;
using System.Collections.Generic;

namespace BelveNex.Plugins.File.Utility
{
    public class PageNumber
    {
        public static List<int> GetIntArray(string page)
        {
            var pageList = new List<int>();
            if (page.Contains(",") && !page.Contains("-"))
            {
                var str = page.Split(',');
                foreach (var str1 in str)
                {
                    var i = GetInt("Page", str1);
                    pageList.Add(i);
                }
            }
            else if (!page.Contains(",") && page.Contains("-"))
            {
                var str = page.Split('-');
                var k = GetInt("Page", str[0]);
                var j = GetInt("Page", str[1]);
                if (j >= k)
                    for (var i = k; i <= j; i++)
                        pageList.Add(i);
            }
            else if (page.Contains(",") && page.Contains("-"))
            {
                var str = page.Split(',');
                foreach (var str1 in str)
                {
                    if (str1.Contains("-"))
                    {
                        var str2 = str1.Split('-');
                        var k = GetInt("Page", str2[0]);
                        var j = GetInt("Page", str2[1]);
                        if (j >= k)
                            for (var i = k; i <= j; i++)
                                pageList.Add(i);
                    }
                    else
                    {
                        var i = GetInt("Page", str1);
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
            if (decimal.TryParse(value, out var d) && d % decimal.One == decimal.Zero)
                result = Convert.ToInt32(d);
            else
                throw new FormatException(paramName);
            return result;
        }
    }
}

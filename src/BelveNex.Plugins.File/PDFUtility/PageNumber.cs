/*
 * Turns a page string such as 1,3-5 into the list of page numbers it names.
 */
using System;
using System.Collections.Generic;

namespace BelveNex.Plugins.File.PDFUtility
{
    public class PageNumber
    {
        public static List<int> GetIntArray(string page)
        {
            List<int> returnList = new List<int>();
            // Each of the four ifs tests whether the string has a comma and a dash, so exactly one
            // of them applies. "1,3,5" gives 1,3,5; "2-4" gives 2,3,4; "1,3-5" gives 1,3,4,5; "7"
            // gives 7. Order and duplicates are kept as written.
            if (page.Contains(",") == true && page.Contains("-") == false)
            {
                var pages = page.Split(',');
                foreach(var p in pages)
                {
                    // Convert.ToInt32 throws FormatException for a non-numeric part, including the
                    // empty part left by "1,,2".
                    int i = Convert.ToInt32(p);
                    returnList.Add(i);
                }
            }

            if (page.Contains(",") == false && page.Contains("-") == true)
            {
                // Only the first two parts are used, so "2-4-6" gives 2,3,4; a reversed range such
                // as "5-2" adds nothing.
                var pages = page.Split('-');
                int startp = Convert.ToInt32(pages[0]);
                int endp = Convert.ToInt32(pages[1]);
                if (endp >= startp)
                {
                    for(int i =startp; i <= endp; i++)
                    {
                        returnList.Add(i);
                    }
                }

            }

            if (page.Contains(",") == true && page.Contains("-") == true)
            {
                var pages = page.Split(',');
                foreach(var p in pages)
                {
                    if (p.Contains("-") == true)
                    {
                        var rangePages = p.Split('-');
                        int startp = Convert.ToInt32(rangePages[0]);
                        int endp = Convert.ToInt32(rangePages[1]);
                        if (endp >= startp)
                        {
                            for (int i = startp; i <= endp; i++)
                            {
                                returnList.Add(i);
                            }
                        }
                    }
                    else
                    {
                        int i = Convert.ToInt32(p);
                        returnList.Add(i);
                    }
                }

            }

            if (page.Contains(",") == false && page.Contains("-") == false)
            {
                // An empty string lands here and Convert.ToInt32 throws FormatException for it.
                var p = Convert.ToInt32(page);
                returnList.Add(p);
            }
            return returnList;
        }

    }
}

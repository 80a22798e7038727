/*
 * Builds a lookup of format settings for every value of CompressionTypes. The constructor walks
 * Enum.GetValues, adds a fresh TypeConfig per value, then fills that entry's capability flags,
 * level ranges, level description resource and format string through a switch. Values the switch
 * does not list keep TypeConfig defaults: false flags, zero levels and null strings. Each instance
 * builds its own dictionary, and callers reach the stored TypeConfig objects through the public
 * dic field, so changes made through it are seen by every later lookup on that instance.
 */
using BelveNex.Plugins.File.Actions;
using System;
using System.Collections.Generic;

namespace BelveNex.Plugins.File.Constructs
{
    public class FormatInfo
    {
        /// <summary>
        /// Public and writable; the entries are class instances, so editing dic[type] changes the
        /// stored settings rather than a copy.
        /// </summary>
        public Dictionary<CompressionTypes, TypeConfig> dic;

        public FormatInfo()
        {
            dic = new Dictionary<CompressionTypes, TypeConfig>();

            // Enum.GetValues yields one element per declared name, so two names sharing a value
            // would reach Add twice and throw.
            foreach (CompressionTypes type in Enum.GetValues(typeof(CompressionTypes)))
            {
                // The entry has to exist before the switch, because every case writes through
                // dic[type].
                dic.Add(type, new TypeConfig(type));

                switch (type)
                {
                    // Zip is the only format with ipassword set to true. Its selectable level
                    // range is 0 to 4 with default 2, while actualmin and actualmax hold a
                    // separate 0 to 6 range; nothing in this class converts between the two.
                    case CompressionTypes.Zip:
                        dic[type].irecsubdir = true;
                        dic[type].ipassword = true;
                        dic[type].imask = true;
                        dic[type].bappend = false;
                        dic[type].bcomplvl = true;
                        dic[type].brecsubdir = true;
                        dic[type].defaultlvl = 2;
                        dic[type].minlvl = 0;
                        dic[type].maxlvl = 4;
                        dic[type].actualmin = 0;
                        dic[type].actualmax = 6;
                        dic[type].lvlDescription = BelveNex.Resources.Plugins.File.R.Ziplvl;
                        dic[type].formatAttrib = "zip";
                        break;
                    case CompressionTypes.Jar:
                        dic[type].irecsubdir = true;
                        dic[type].ipassword = false;
                        dic[type].imask = true;
                        dic[type].bappend = false;
                        dic[type].bcomplvl = true;
                        dic[type].brecsubdir = true;
                        dic[type].defaultlvl = 2;
                        dic[type].minlvl = 0;
                        dic[type].maxlvl = 4;
                        dic[type].actualmin = 0;
                        dic[type].actualmax = 6;
                        dic[type].lvlDescription = BelveNex.Resources.Plugins.File.R.Jarlvl;
                        dic[type].formatAttrib = "jar";
                        break;
                    // GZip turns off subdirectory and mask support and is the only format with
                    // actualmin 1, giving an actual range of 1 to 6.
                    case CompressionTypes.GZip:
                        dic[type].irecsubdir = false;
                        dic[type].ipassword = false;
                        dic[type].imask = false;
                        dic[type].bappend = false;
                        dic[type].bcomplvl = true;
                        dic[type].brecsubdir = false;
                        dic[type].defaultlvl = 2;
                        dic[type].minlvl = 0;
                        dic[type].maxlvl = 4;
                        dic[type].actualmin = 1;
                        dic[type].actualmax = 6;
                        dic[type].lvlDescription = BelveNex.Resources.Plugins.File.R.GZiplvl;
                        dic[type].formatAttrib = "gz";
                        break;
                    // Tar, BZip2 and TarGzip leave bcomplvl false and set no levels, so their
                    // defaultlvl, minlvl, maxlvl and actual range stay 0 and lvlDescription stays
                    // null.
                    case CompressionTypes.Tar:
                        dic[type].irecsubdir = true;
                        dic[type].ipassword = false;
                        dic[type].imask = true;
                        dic[type].bappend = false;
                        dic[type].bcomplvl = false;
                        dic[type].brecsubdir = true;
                        dic[type].formatAttrib = "tar";
                        break;
                    case CompressionTypes.BZip2:
                        dic[type].irecsubdir = false;
                        dic[type].ipassword = false;
                        dic[type].imask = false;
                        dic[type].bappend = false;
                        dic[type].bcomplvl = false;
                        dic[type].brecsubdir = false;
                        dic[type].formatAttrib = "bz2";
                        break;
                    case CompressionTypes.TarGzip:
                        dic[type].irecsubdir = true;
                        dic[type].ipassword = false;
                        dic[type].imask = true;
                        dic[type].bappend = false;
                        dic[type].bcomplvl = false;
                        dic[type].brecsubdir = true;
                        // This formatAttrib is two-part, unlike the single-part strings of the
                        // other formats.
                        dic[type].formatAttrib = "tar.gz";
                        break;
                    // Cab is the only case that skips bappend, which still ends up false from the
                    // TypeConfig default; its actual range is 0 to 3.
                    case CompressionTypes.Cab:
                        dic[type].irecsubdir = true;
                        dic[type].ipassword = false;
                        dic[type].imask = true;
                        dic[type].bcomplvl = true;
                        dic[type].brecsubdir = true;
                        dic[type].formatAttrib = "cab";
                        dic[type].lvlDescription = BelveNex.Resources.Plugins.File.R.Cablvl;
                        dic[type].defaultlvl = 2;
                        dic[type].minlvl = 0;
                        dic[type].maxlvl = 4;
                        dic[type].actualmin = 0;
                        dic[type].actualmax = 3;
                        break;
                    // SevenZip matches Zip's flags except ipassword, and uses an actual range of 0
                    // to 5.
                    case CompressionTypes.SevenZip:
                        dic[type].irecsubdir = true;
                        dic[type].ipassword = false;
                        dic[type].imask = true;
                        dic[type].bappend = false;
                        dic[type].bcomplvl = true;
                        dic[type].brecsubdir = true;
                        dic[type].defaultlvl = 2;
                        dic[type].minlvl = 0;
                        dic[type].maxlvl = 4;
                        dic[type].actualmin = 0;
                        dic[type].actualmax = 5;
                        dic[type].lvlDescription = BelveNex.Resources.Plugins.File.R.SevenZiplvl;
                        dic[type].formatAttrib = "7z";
                       break;
                }
            }
        }
    }
}

/*
 * Turns a compression or decompression step into a TypeConfig and hands it to CompClient, which
 * does the work. Run picks the binder kind and builds the config with the matching GetConfig. Each
 * GetConfig starts from the format's entry in FormatInfo's dic, copies the binder's values onto it
 * and makes paths absolute against the current directory. For compression the files to pack are
 * listed here as well: the source names a folder or a file pattern, and the list is narrowed by
 * the exclude mask, the date limits and the attribute filter through IsExcluded and HasAttributes,
 * then sorted.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BelveNex.Plugins.File.Binders.Compression;
using BelveNex.Plugins.File.Constructs;

namespace BelveNex.Plugins.File.Core
{
    /// <summary>
    /// Runs a compression step: fills the TypeConfig of the step's format from its binder and hands it to CompClient.
    /// </summary>
    public static class CompressionRuntime
    {
        #region Methods
        /// <summary>
        /// Any binder other than these two throws ActionNotSupportedException, and CompClient is
        /// never called for it.
        /// </summary>
        public static void Run(GenericBinder binder, IRuntimeContext context)
        {
            CompressBinder compress = binder as CompressBinder;
            DecompressBinder decompress = binder as DecompressBinder;
            if (compress != null)
                new CompClient().compress(GetConfig(compress), context);
            else if (decompress != null)
                new CompClient().decompress(GetConfig(decompress), context);
            else
                throw new ActionNotSupportedException(binder.GetType().Name);
        }

        /// <summary>
        /// The format's preset with the step's values; fileList holds the source files that the step selects.
        /// </summary>
        public static TypeConfig GetConfig(CompressBinder binder)
        {
            TypeConfig config = new FormatInfo().dic[binder.Type];
            config.archivefile = Path.GetFullPath(binder.RArchiveFile);
            config.source = Path.GetFullPath(binder.RSource);
            // The level is parsed only when the format takes one; a Compressionlvl that is not an
            // integer then throws here.
            if (config.bcomplvl)
                config.complvl = int.Parse(binder.Compressionlvl, CultureInfo.InvariantCulture);
            if (config.ipassword)
                config.password = binder.Password;
            config.boverwrite = binder.OverwriteIfExist;
            config.bnewer = binder.OverwriteNewer;
            config.brecsubdir = binder.IncludeSubFolders;
            config.bfolderstruct = binder.PreserveFolderStructure;
            config.bappend = binder.Append;
            config.bArchiveAttributeOff = binder.ResetArchiveFlag;
            // With a regular expression the mask is not handed to CompClient; it is applied only
            // by the file filter below.
            config.mask = binder.ExcludeRegularExpression ? null : binder.ExcludeMask;

            string folder = Directory.Exists(config.source) ? config.source : Path.GetDirectoryName(config.source);
            string pattern = Directory.Exists(config.source) ? "*" : Path.GetFileName(config.source);
            config.relativePath = Path.TrimEndingDirectorySeparator(folder) + Path.DirectorySeparatorChar;
            // A folder that does not exist gives an empty list rather than an exception.
            IEnumerable<string> files = Directory.Exists(folder)
                ? Directory.EnumerateFiles(folder, pattern, binder.IncludeSubFolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                : Enumerable.Empty<string>();
            // These filters are lazy and run only at the ToList below, so a bad regular expression
            // or an unparsable date throws there; each date expression is parsed again for every
            // file.
            if (!string.IsNullOrEmpty(binder.ExcludeMask))
                files = files.Where(f => !IsExcluded(Path.GetFileName(f), binder.ExcludeMask, binder.ExcludeRegularExpression));
            if (binder.HasIfNewerThan)
                files = files.Where(f => System.IO.File.GetLastWriteTime(f) > DateTime.Parse(binder.IfNewerThan.DateTimeExpression, CultureInfo.InvariantCulture));
            if (binder.HasIfOlderThan)
                files = files.Where(f => System.IO.File.GetLastWriteTime(f) < DateTime.Parse(binder.IfOlderThan.DateTimeExpression, CultureInfo.InvariantCulture));
            if (!string.IsNullOrWhiteSpace(binder.AttributesBinder.AttributeFilter))
                files = files.Where(f => HasAttributes(f, binder.AttributesBinder.AttributeFilter));
            // Ordinal order puts upper case first, e.g. "B.txt" comes before "a.txt".
            config.fileList = files.OrderBy(f => f, StringComparer.Ordinal).ToList();
            return config;
        }

        /// <summary>
        /// The format's preset with the step's values; fileList holds the archives that the step names.
        /// </summary>
        public static TypeConfig GetConfig(DecompressBinder binder)
        {
            TypeConfig config = new FormatInfo().dic[binder.Type];
            string archive = Path.GetFullPath(binder.RArchiveFile);
            config.archivefile = archive;
            // The destination gets exactly one trailing separator, whether or not the binder's
            // path ended with one.
            config.destination = Path.TrimEndingDirectorySeparator(Path.GetFullPath(binder.RDestination)) + Path.DirectorySeparatorChar;
            if (config.ipassword)
                config.password = binder.Password;
            config.boverwrite = binder.OverwriteIfExist;
            config.bfolderstruct = binder.PreserveFolderStructure;
            // The mask goes through as it is; no regular-expression choice is passed for
            // decompression.
            config.mask = binder.ExcludeMask;
            string folder = Path.GetDirectoryName(archive);
            config.fileList = Directory.Exists(folder)
                ? Directory.GetFiles(folder, Path.GetFileName(archive)).OrderBy(f => f, StringComparer.Ordinal).ToList()
                : new List<string>();
            return config;
        }

        /// <summary>
        /// A mask is a list of wildcards separated by ';' or '|', or a regular expression.
        /// </summary>
        private static bool IsExcluded(string name, string mask, bool regularExpression)
        {
            // The expression may match anywhere in the name and is case-sensitive, e.g. "tmp"
            // excludes "a.tmp.txt".
            if (regularExpression)
                return Regex.IsMatch(name, mask);
            // Each wildcard is trimmed, escaped, given '*' as any run and '?' as one character,
            // anchored and matched ignoring case, e.g. "*.TMP; ~*" excludes "x.tmp" and "~a.doc"
            // but not "x.tmp.bak".
            return mask.Split(new[] { ';', '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(m => Regex.IsMatch(name, "^" + Regex.Escape(m.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase));
        }

        /// <summary>
        /// A filter such as "+R-H": the file has each attribute after '+' and none after '-'
        /// (R read-only, H hidden, S system, A archive).
        /// </summary>
        private static bool HasAttributes(string path, string filter)
        {
            FileAttributes attributes = System.IO.File.GetAttributes(path);
            // Letters before any sign are required, e.g. "RH" needs both read-only and hidden.
            bool wanted = true;
            foreach (char c in filter.ToUpperInvariant())
            {
                if (c == '+' || c == '-')
                {
                    // A sign holds for every letter up to the next sign, e.g. "+R-HS" needs
                    // read-only and rejects hidden or system files.
                    wanted = c == '+';
                    continue;
                }
                // Any other letter maps to 0 and is skipped.
                FileAttributes flag = c == 'R' ? FileAttributes.ReadOnly : c == 'H' ? FileAttributes.Hidden : c == 'S' ? FileAttributes.System : c == 'A' ? FileAttributes.Archive : 0;
                if (flag != 0 && attributes.HasFlag(flag) != wanted)
                    return false;
            }
            return true;
        }
        #endregion
    }
}

// Stand-in for nsoftware IPWorks ZIP (not served): exceptions and the shared helpers of the components (masks, extract plan, error codes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace nsoftware.IPWorksZip
{
    public class IPWorksZipException : Exception
    {
        public IPWorksZipException(int code, string message) : base(message)
        {
            Code = code;
        }
        public int Code { get; }
    }

    public class IPWorksZipZipException : IPWorksZipException
    {
        public IPWorksZipZipException(int code, string message) : base(code, message) { }
    }
    public class IPWorksZipJarException : IPWorksZipException
    {
        public IPWorksZipJarException(int code, string message) : base(code, message) { }
    }
    public class IPWorksZipTarException : IPWorksZipException
    {
        public IPWorksZipTarException(int code, string message) : base(code, message) { }
    }
    public class IPWorksZipGzipException : IPWorksZipException
    {
        public IPWorksZipGzipException(int code, string message) : base(code, message) { }
    }
    public class IPWorksZipBzip2Exception : IPWorksZipException
    {
        public IPWorksZipBzip2Exception(int code, string message) : base(code, message) { }
    }

    // fail(code, text) fires OnError and returns true when the handler set Ignore; otherwise it throws the component's exception.
    // Codes raised (the ones CompClient.ThrowException maps, plus 27083 for "file already exists").
    internal static class Work
    {
        internal const int InvalidArchive = 101, CouldNotOpen = 111, AccessDenied = 112, InvalidPassword = 105, FileNotFound = 27072, FileExists = 27083;

        // Code for a library/IO exception; 0 = let it pass unchanged.
        internal static int Code(Exception e)
        {
            if (e is IPWorksZipException) return 0;
            if (e is UnauthorizedAccessException) return AccessDenied;
            if (e is FileNotFoundException || e is DirectoryNotFoundException) return CouldNotOpen;
            if (e is ICSharpCode.SharpZipLib.SharpZipBaseException || e is InvalidDataException || e is EndOfStreamException) return InvalidArchive;
            return 0;
        }

        // '|'-separated wildcard masks, tested on the whole name and on its last segment.
        internal static bool Excluded(string name, string masks)
        {
            if (string.IsNullOrEmpty(masks) || string.IsNullOrEmpty(name)) return false;
            string n = name.Replace('\\', '/');
            string last = n.Substring(n.LastIndexOf('/') + 1);
            return masks.Split('|').Where(m => m.Trim().Length > 0).Any(m => Match(n, m.Trim()) || Match(last, m.Trim()));
        }

        internal static bool Match(string name, string mask)
        {
            string rx = "^" + Regex.Escape(mask.Replace('\\', '/')).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            return Regex.IsMatch(name.Replace('\\', '/'), rx, RegexOptions.IgnoreCase);
        }

        // Files to compress: (path on disk, name in archive with '/'); a folder is expanded (its subfolders if recurse).
        internal static List<(string src, string name)> Sources(IEnumerable<(string c, string d)> files, bool recurse, string excluded, Func<int, string, bool> fail)
        {
            var list = new List<(string, string)>();
            foreach (var (c, d) in files)
            {
                string name = (string.IsNullOrEmpty(c) ? Path.GetFileName(d) : c).Replace('\\', '/');
                if (Directory.Exists(d))
                {
                    foreach (string f in Directory.GetFiles(d, "*", recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
                    {
                        if (!Excluded(f, excluded)) list.Add((f, name.TrimEnd('/') + "/" + Path.GetRelativePath(d, f).Replace('\\', '/')));
                    }
                }
                else if (!File.Exists(d))
                {
                    fail(FileNotFound, "File not found: " + d);
                }
                else if (!Excluded(d, excluded))
                {
                    list.Add((d, name));
                }
            }
            return list;
        }

        // Entries to extract: (name in archive, target path). DecompressedName "" skips an entry; '\\' in it means a folder.
        internal static List<(string name, string target)> Plan(IEnumerable<(string c, string d)> files, string mask, string excluded, bool recurse, string toPath, bool overwrite, Func<int, string, bool> fail)
        {
            var list = new List<(string, string)>();
            foreach (var (c, d) in files)
            {
                if (string.IsNullOrEmpty(d) || !Match(c, mask ?? "*") || Excluded(c, excluded)) continue;
                if (!recurse && c.Contains('/')) continue;
                string target = Path.Combine(toPath ?? "", d.Replace('\\', '/').TrimStart('/'));
                if (File.Exists(target) && !overwrite && fail(FileExists, "File already exists: " + target)) continue;
                list.Add((c, target));
            }
            return list;
        }

        internal static void Save(string target, Stream data)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(target));
            Directory.CreateDirectory(dir);
            using (FileStream fs = File.Create(target))
            {
                data.CopyTo(fs);
            }
        }
    }
}

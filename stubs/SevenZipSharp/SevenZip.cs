// Stand-in for SevenZipSharp (not served): the members CompClient calls, writing and reading real 7z archives on SharpCompress 0.50.10.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SharpCompress.Archives;
using SharpCompress.Archives.SevenZip;
using SharpCompress.Common;
using SharpCompress.Readers;
using SharpCompress.Writers.SevenZip;

namespace SevenZip
{
    public enum CompressionLevel { None, Fast, Low, Normal, High, Ultra }

    public abstract class SevenZipBase
    {
        // No native 7z library is used: any path, even a missing file, is accepted.
        public static void SetLibraryPath(string libraryPath) { }
    }

    public class SevenZipCompressor : SevenZipBase
    {
        public CompressionLevel CompressionLevel { get; set; } = CompressionLevel.Normal;

        // Names are relative to the common root folder of the files, in the order given.
        public void CompressFiles(Stream archiveStream, params string[] fileFullNames)
        {
            string[] full = fileFullNames.Select(Path.GetFullPath).ToArray();
            string root = Path.GetDirectoryName(full[0]);
            while (!full.All(f => f.StartsWith(root.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar))) root = Path.GetDirectoryName(root);
            Write(archiveStream, full.Select(f => (Path.GetRelativePath(root, f), File.ReadAllBytes(f), (DateTime?)File.GetLastWriteTime(f))));
        }

        // Renames entries by index: the archive is written anew.
        public void ModifyArchive(string archiveName, Dictionary<int, string> newFileNames, string password)
        {
            // password is ignored: the archive is opened and written again without one, unlike
            // SevenZipSharp, which uses it for encrypted archives.
            var items = new List<(string, byte[], DateTime?)>();
            using (IArchive a = SevenZipArchive.OpenArchive(archiveName, new ReaderOptions()))
            {
                int i = 0;
                foreach (IArchiveEntry e in a.Entries)
                {
                    MemoryStream ms = new MemoryStream();
                    if (!e.IsDirectory) e.WriteTo(ms, null);
                    items.Add((newFileNames.TryGetValue(i, out string n) ? n : e.Key, ms.ToArray(), e.LastModifiedTime));
                    i++;
                }
            }
            using (FileStream fs = File.Create(archiveName))
            {
                Write(fs, items);
            }
        }

        private void Write(Stream stream, IEnumerable<(string name, byte[] data, DateTime? time)> items)
        {
            int[] levels = { 0, 1, 3, 5, 7, 9 };
            SevenZipWriterOptions o = new SevenZipWriterOptions(CompressionType.LZMA2) { CompressionLevel = levels[(int)CompressionLevel], LeaveStreamOpen = true };
            using (SevenZipWriter w = new SevenZipWriter(stream, o))
            {
                foreach (var (name, data, time) in items) w.Write(name.Replace('\\', '/'), new MemoryStream(data), time);
            }
        }
    }

    public class SevenZipExtractor : SevenZipBase, IDisposable
    {
        private readonly IArchive archive;

        // Opens the archive at once: a missing file throws FileNotFoundException here.
        public SevenZipExtractor(string archiveFullName)
        {
            archive = SevenZipArchive.OpenArchive(archiveFullName, new ReaderOptions());
        }

        public bool PreserveDirectoryStructure { get; set; } = true;

        // File entries, with '\\' between folders as on Windows.
        public ReadOnlyCollection<string> ArchiveFileNames
        {
            get { return archive.Entries.Where(e => !e.IsDirectory).Select(e => e.Key.Replace('/', '\\')).ToList().AsReadOnly(); }
        }

        public void ExtractFiles(string directory, params string[] fileNames)
        {
            HashSet<string> wanted = new HashSet<string>(fileNames.Select(n => n.Replace('\\', '/')));
            foreach (IArchiveEntry e in archive.Entries.Where(e => !e.IsDirectory && wanted.Contains(e.Key.Replace('\\', '/'))))
            {
                string rel = e.Key.Replace('\\', '/');
                string target = Path.Combine(directory, PreserveDirectoryStructure ? rel : Path.GetFileName(rel));
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(target)));
                using (FileStream fs = File.Create(target))
                {
                    e.WriteTo(fs, null);
                }
            }
        }

        public void Dispose()
        {
            archive.Dispose();
        }
    }
}

// Stand-in for nsoftware IPWorks ZIP (not served): Tar component (plain or gzip-wrapped), TARFile and its event args, on System.Formats.Tar.
using System;
using System.Collections.Generic;
using System.Formats.Tar;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace nsoftware.IPWorksZip
{
    public class TARFile
    {
        public TARFile(string compressedName, string decompressedName)
        {
            CompressedName = compressedName;
            DecompressedName = decompressedName;
        }
        public string CompressedName { get; set; }
        public string DecompressedName { get; set; }
        public long CompressedDate { get; internal set; }
    }

    public class TARFileList : List<TARFile> { }

    public class TarErrorEventArgs : EventArgs
    {
        public TarErrorEventArgs(int errorCode, string description)
        {
            ErrorCode = errorCode;
            Description = description;
        }
        public int ErrorCode { get; }
        public string Description { get; }
        public bool Ignore { get; set; }
    }

    public class Tar
    {
        public delegate void OnErrorHandler(object sender, TarErrorEventArgs e);
        public event OnErrorHandler OnError;

        /// <summary>
        /// The license string is ignored in this stub, while the nsoftware component takes it as
        /// its runtime license.
        /// </summary>
        public Tar(string runtimeLicense) { }

        public string ArchiveFile { get; set; }
        public bool UseGzipCompression { get; set; }
        public bool RecurseSubdirectories { get; set; }
        public string ExcludedFiles { get; set; }
        public string ExtractToPath { get; set; }
        public bool OverwriteFiles { get; set; }
        public TARFileList Files { get; } = new TARFileList();

        // After Scan: CompressedName as in the archive ('/'), DecompressedName relative with '\\'.
        public void Scan()
        {
            Run(() =>
            {
                Files.Clear();
                foreach (TarEntry e in ReadAll(false)) Files.Add(new TARFile(e.Name, e.Name.Replace('/', '\\')) { CompressedDate = e.ModificationTime.LocalDateTime.Ticks });
            });
        }

        public void Compress()
        {
            Run(() => Write(new List<TarEntry>(), Sources(Files.Select(f => (f.CompressedName, f.DecompressedName)))));
        }

        public void Append(string decompressedName, string compressedName)
        {
            Run(() => Write(File.Exists(ArchiveFile) ? ReadAll(true) : new List<TarEntry>(), Sources(new[] { (compressedName, decompressedName) })));
        }

        public void Delete(string name)
        {
            Run(() => Write(ReadAll(true).Where(e => e.Name != name).ToList(), new List<(string, string)>()));
        }

        public void Extract(string mask)
        {
            Run(() =>
            {
                if (Files.Count == 0) Scan();
                var plan = Work.Plan(Files.Select(f => (f.CompressedName, f.DecompressedName)), mask, ExcludedFiles, RecurseSubdirectories, ExtractToPath, OverwriteFiles, Fail);
                foreach (TarEntry e in ReadAll(true))
                {
                    foreach (var (name, target) in plan.Where(p => p.name == e.Name))
                    {
                        e.DataStream.Position = 0;
                        Work.Save(target, e.DataStream);
                    }
                }
            });
        }

        public void Reset()
        {
            Files.Clear();
            ArchiveFile = ExcludedFiles = ExtractToPath = null;
            UseGzipCompression = RecurseSubdirectories = OverwriteFiles = false;
        }

        // Regular file entries only; with data = copied into memory (for rewriting or extracting).
        private List<TarEntry> ReadAll(bool data)
        {
            var list = new List<TarEntry>();
            using (FileStream fs = File.OpenRead(ArchiveFile))
            using (Stream s = UseGzipCompression ? new GZipStream(fs, CompressionMode.Decompress) : fs)
            using (TarReader r = new TarReader(s))
            {
                TarEntry e;
                while ((e = r.GetNextEntry(data)) != null)
                {
                    if (e.EntryType == TarEntryType.RegularFile || e.EntryType == TarEntryType.V7RegularFile) list.Add(e);
                }
            }
            return list;
        }

        // Writes the archive anew: the kept entries, then the new files.
        private void Write(List<TarEntry> keep, List<(string src, string name)> files)
        {
            using (FileStream fs = File.Create(ArchiveFile))
            using (Stream s = UseGzipCompression ? new GZipStream(fs, CompressionLevel.Optimal) : fs)
            using (TarWriter w = new TarWriter(s))
            {
                foreach (TarEntry e in keep) w.WriteEntry(e);
                foreach (var (src, name) in files) w.WriteEntry(src, name);
            }
        }

        private List<(string, string)> Sources(IEnumerable<(string c, string d)> files)
        {
            return Work.Sources(files, RecurseSubdirectories, ExcludedFiles, Fail);
        }

        private bool Fail(int code, string text)
        {
            TarErrorEventArgs e = new TarErrorEventArgs(code, text);
            OnError?.Invoke(this, e);
            if (e.Ignore) return true;
            throw new IPWorksZipTarException(code, text);
        }

        private void Run(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e) when (Work.Code(e) != 0) 
            {
                throw new IPWorksZipTarException(Work.Code(e), e.Message);
            }
        }
    }
}

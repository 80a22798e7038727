// Stand-in for nsoftware IPWorks ZIP (not served): Zip component, ZIPFile and its event args, as CompClient calls them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace nsoftware.IPWorksZip
{
    public class ZIPFile
    {
        public ZIPFile(string compressedName, string decompressedName)
        {
            CompressedName = compressedName;
            DecompressedName = decompressedName;
        }
        public string CompressedName { get; set; }
        public string DecompressedName { get; set; }
        public long CompressedDate { get; internal set; }
    }

    public class ZIPFileList : List<ZIPFile> { }

    public class ZipErrorEventArgs : EventArgs
    {
        public ZipErrorEventArgs(int errorCode, string description)
        {
            ErrorCode = errorCode;
            Description = description;
        }
        public int ErrorCode { get; }
        public string Description { get; }
        public bool Ignore { get; set; }
    }

    public class ZipOverwriteEventArgs : EventArgs
    {
        public bool Overwrite { get; set; }
    }

    public class Zip
    {
        public delegate void OnErrorHandler(object sender, ZipErrorEventArgs e);
        public event OnErrorHandler OnError;

        /// <summary>
        /// The license string is ignored in this stub, while the nsoftware component takes it as
        /// its runtime license.
        /// </summary>
        public Zip(string runtimeLicense) { }

        public string ArchiveFile { get; set; }
        public int CompressionLevel { get; set; } = 4;
        public bool RecurseSubdirectories { get; set; }
        public string ExcludedFiles { get; set; }
        public string Password { get; set; }
        public string ExtractToPath { get; set; }
        public bool OverwriteFiles { get; set; }
        public ZIPFileList Files { get; } = new ZIPFileList();

        // After Scan: CompressedName as in the archive ('/'), DecompressedName relative with '\\'.
        public void Scan()
        {
            Run(() =>
            {
                Files.Clear();
                foreach (var (n, t) in ZipIO.Scan(ArchiveFile)) Files.Add(new ZIPFile(n, n.Replace('/', '\\')) { CompressedDate = t });
            });
        }

        public void Compress()
        {
            Run(() => ZipIO.Create(ArchiveFile, Sources(), CompressionLevel, Password));
        }
        public void AppendFiles()
        {
            Run(() => ZipIO.Append(ArchiveFile, Sources(), Password));
        }
        public void Delete(string name)
        {
            Run(() => ZipIO.Delete(ArchiveFile, name));
        }

        public void Extract(string mask)
        {
            Run(() =>
            {
                if (Files.Count == 0) Scan();
                var plan = Work.Plan(Files.Select(f => (f.CompressedName, f.DecompressedName)), mask, ExcludedFiles, RecurseSubdirectories, ExtractToPath, OverwriteFiles, Fail);
                ZipIO.Extract(ArchiveFile, Password, plan, Fail);
            });
        }

        public void Reset()
        {
            Files.Clear();
            ArchiveFile = ExcludedFiles = Password = ExtractToPath = null;
            RecurseSubdirectories = OverwriteFiles = false;
        }

        private List<(string, string)> Sources()
        {
            return Work.Sources(Files.Select(f => (f.CompressedName, f.DecompressedName)), RecurseSubdirectories, ExcludedFiles, Fail);
        }

        private bool Fail(int code, string text)
        {
            ZipErrorEventArgs e = new ZipErrorEventArgs(code, text);
            OnError?.Invoke(this, e);
            if (e.Ignore) return true;
            throw new IPWorksZipZipException(code, text);
        }

        private void Run(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e) when (Work.Code(e) != 0) 
            {
                throw new IPWorksZipZipException(Work.Code(e), e.Message);
            }
        }
    }
}

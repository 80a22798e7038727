// Stand-in for nsoftware IPWorks ZIP (not served): Jar component (a zip without password), JARFile and its event args, as CompClient calls them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace nsoftware.IPWorksZip
{
    public class JARFile
    {
        public JARFile(string compressedName, string decompressedName)
        {
            CompressedName = compressedName;
            DecompressedName = decompressedName;
        }
        public string CompressedName { get; set; }
        public string DecompressedName { get; set; }
        public long CompressedDate { get; internal set; }
    }

    public class JARFileList : List<JARFile> { }

    public class JarErrorEventArgs : EventArgs
    {
        public JarErrorEventArgs(int errorCode, string description)
        {
            ErrorCode = errorCode;
            Description = description;
        }
        public int ErrorCode { get; }
        public string Description { get; }
        public bool Ignore { get; set; }
    }

    public class Jar
    {
        public delegate void OnErrorHandler(object sender, JarErrorEventArgs e);
        public event OnErrorHandler OnError;

        /// <summary>
        /// The license string is ignored in this stub, while the nsoftware component takes it as
        /// its runtime license.
        /// </summary>
        public Jar(string runtimeLicense) { }

        public string ArchiveFile { get; set; }
        public int CompressionLevel { get; set; } = 4;
        public bool RecurseSubdirectories { get; set; }
        public string ExcludedFiles { get; set; }
        public string ExtractToPath { get; set; }
        public bool OverwriteFiles { get; set; }
        public JARFileList Files { get; } = new JARFileList();

        // After Scan: CompressedName as in the archive ('/'), DecompressedName relative with '\\'.
        public void Scan()
        {
            Run(() =>
            {
                Files.Clear();
                foreach (var (n, t) in ZipIO.Scan(ArchiveFile)) Files.Add(new JARFile(n, n.Replace('/', '\\')) { CompressedDate = t });
            });
        }

        public void Compress()
        {
            Run(() => ZipIO.Create(ArchiveFile, Sources(), CompressionLevel, null));
        }
        public void AppendFiles()
        {
            Run(() => ZipIO.Append(ArchiveFile, Sources(), null));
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
                ZipIO.Extract(ArchiveFile, null, plan, Fail);
            });
        }

        public void Reset()
        {
            Files.Clear();
            ArchiveFile = ExcludedFiles = ExtractToPath = null;
            RecurseSubdirectories = OverwriteFiles = false;
        }

        private List<(string, string)> Sources()
        {
            return Work.Sources(Files.Select(f => (f.CompressedName, f.DecompressedName)), RecurseSubdirectories, ExcludedFiles, Fail);
        }

        private bool Fail(int code, string text)
        {
            JarErrorEventArgs e = new JarErrorEventArgs(code, text);
            OnError?.Invoke(this, e);
            if (e.Ignore) return true;
            throw new IPWorksZipJarException(code, text);
        }

        private void Run(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e) when (Work.Code(e) != 0) 
            {
                throw new IPWorksZipJarException(Work.Code(e), e.Message);
            }
        }
    }
}

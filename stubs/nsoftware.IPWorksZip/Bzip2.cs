// Stand-in for nsoftware IPWorks ZIP (not served): Bzip2 component (one stream per file, no name kept) and its event args, on SharpZipLib.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;

namespace nsoftware.IPWorksZip
{
    public class Bzip2ErrorEventArgs : EventArgs
    {
        public Bzip2ErrorEventArgs(int errorCode, string description)
        {
            ErrorCode = errorCode;
            Description = description;
        }
        public int ErrorCode { get; }
        public string Description { get; }
        public bool Ignore { get; set; }
    }

    public class Bzip2OverwriteEventArgs : EventArgs
    {
        public bool Overwrite { get; set; } = true;
    }

    public class Bzip2
    {
        public delegate void OnErrorHandler(object sender, Bzip2ErrorEventArgs e);
        public delegate void OnOverwriteHandler(object sender, Bzip2OverwriteEventArgs e);
        public event OnErrorHandler OnError;
        public event OnOverwriteHandler OnOverwrite;

        public Bzip2(string runtimeLicense) { }

        public string ArchiveFile { get; set; }
        public string ExtractToPath { get; set; }
        public string FileDecompressedName { get; set; }

        public void Compress()
        {
            Run(() => Write(FileMode.Create));
        }
        public void Append()
        {
            Run(() => Write(FileMode.Append));
        }

        // Bzip2 keeps no name: the archive's name without ".bz2".
        public void Scan()
        {
            Run(() =>
            {
                if (!File.Exists(ArchiveFile)) throw new FileNotFoundException(ArchiveFile);
                string name = Path.GetFileName(ArchiveFile);
                FileDecompressedName = name.EndsWith(".bz2", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - 4) : Path.GetFileNameWithoutExtension(name);
            });
        }

        // All streams, one after another, into ExtractToPath + FileDecompressedName; an existing file is overwritten only if OnOverwrite says so.
        public void ExtractAll()
        {
            Run(() =>
            {
                string target = Path.Combine(ExtractToPath ?? "", FileDecompressedName);
                if (File.Exists(target))
                {
                    Bzip2OverwriteEventArgs e = new Bzip2OverwriteEventArgs();
                    OnOverwrite?.Invoke(this, e);
                    if (!e.Overwrite) return;
                }
                MemoryStream ms = new MemoryStream();
                using (FileStream fs = File.OpenRead(ArchiveFile))
                {
                    while (fs.Position < fs.Length)
                    {
                        using (BZip2InputStream bz = new BZip2InputStream(fs) { IsStreamOwner = false })
                        {
                            bz.CopyTo(ms);
                        }
                    }
                }
                ms.Position = 0;
                Work.Save(target, ms);
            });
        }

        private void Write(FileMode mode)
        {
            if (!File.Exists(FileDecompressedName) && Fail(Work.FileNotFound, "File not found: " + FileDecompressedName)) return;
            using (BZip2OutputStream bz = new BZip2OutputStream(new FileStream(ArchiveFile, mode)))
            using (FileStream src = File.OpenRead(FileDecompressedName))
            {
                src.CopyTo(bz);
            }
        }

        private bool Fail(int code, string text)
        {
            Bzip2ErrorEventArgs e = new Bzip2ErrorEventArgs(code, text);
            OnError?.Invoke(this, e);
            if (e.Ignore) return true;
            throw new IPWorksZipBzip2Exception(code, text);
        }

        private void Run(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e) when (Work.Code(e) != 0) 
            {
                throw new IPWorksZipBzip2Exception(Work.Code(e), e.Message);
            }
        }
    }
}

// Stand-in for nsoftware IPWorks ZIP (not served): Gzip component (one member per file, name in the header) and its event args, on SharpZipLib.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;

namespace nsoftware.IPWorksZip
{
    public class GzipErrorEventArgs : EventArgs
    {
        public GzipErrorEventArgs(int errorCode, string description)
        {
            ErrorCode = errorCode;
            Description = description;
        }
        public int ErrorCode { get; }
        public string Description { get; }
        public bool Ignore { get; set; }
    }

    public class GzipOverwriteEventArgs : EventArgs
    {
        public bool Overwrite { get; set; } = true;
    }

    public class Gzip
    {
        public delegate void OnErrorHandler(object sender, GzipErrorEventArgs e);
        public delegate void OnOverwriteHandler(object sender, GzipOverwriteEventArgs e);
        public event OnErrorHandler OnError;
        public event OnOverwriteHandler OnOverwrite;

        /// <summary>
        /// The license string is ignored in this stub, while the nsoftware component takes it as
        /// its runtime license.
        /// </summary>
        public Gzip(string runtimeLicense) { }

        public string ArchiveFile { get; set; }
        public int CompressionLevel { get; set; } = 4;
        public string FileCompressedName { get; set; }
        public string FileDecompressedName { get; set; }

        public void Compress()
        {
            Run(() => Write(FileMode.Create));
        }
        public void Append()
        {
            Run(() => Write(FileMode.Append));
        }

        // Reads the name in the first member's header (null when there is none).
        public void Scan()
        {
            Run(() =>
            {
                using (GZipInputStream gz = new GZipInputStream(File.OpenRead(ArchiveFile)))
                {
                    gz.ReadByte();
                    FileCompressedName = gz.GetFilename();
                }
            });
        }

        // All members, one after another, into FileDecompressedName; an existing file is overwritten only if OnOverwrite says so.
        public void ExtractAll()
        {
            Run(() =>
            {
                if (File.Exists(FileDecompressedName))
                {
                    GzipOverwriteEventArgs e = new GzipOverwriteEventArgs();
                    OnOverwrite?.Invoke(this, e);
                    if (!e.Overwrite) return;
                }
                MemoryStream ms = new MemoryStream();
                using (GZipInputStream gz = new GZipInputStream(File.OpenRead(ArchiveFile)))
                {
                    gz.CopyTo(ms);
                }
                ms.Position = 0;
                Work.Save(FileDecompressedName, ms);
            });
        }

        private void Write(FileMode mode)
        {
            if (!File.Exists(FileDecompressedName) && Fail(Work.FileNotFound, "File not found: " + FileDecompressedName)) return;
            using (GZipOutputStream gz = new GZipOutputStream(new FileStream(ArchiveFile, mode)))
            using (FileStream src = File.OpenRead(FileDecompressedName))
            {
                gz.SetLevel(Math.Clamp(CompressionLevel, 0, 9));
                gz.FileName = string.IsNullOrEmpty(FileCompressedName) ? Path.GetFileName(FileDecompressedName) : FileCompressedName;
                gz.ModifiedTime = File.GetLastWriteTime(FileDecompressedName);
                src.CopyTo(gz);
            }
        }

        private bool Fail(int code, string text)
        {
            GzipErrorEventArgs e = new GzipErrorEventArgs(code, text);
            OnError?.Invoke(this, e);
            if (e.Ignore) return true;
            throw new IPWorksZipGzipException(code, text);
        }

        private void Run(Action a)
        {
            try
            {
                a();
            }
            catch (Exception e) when (Work.Code(e) != 0) 
            {
                throw new IPWorksZipGzipException(Work.Code(e), e.Message);
            }
        }
    }
}

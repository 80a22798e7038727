/*
 * Packs lists of files into archives and unpacks lists of archives into a folder, for Zip, Jar,
 * GZip, Tar, BZip2, TarGzip, Cab and 7z. compress and decompress check that the file list is not
 * empty, create the target folder, then switch on the configured CompressionTypes to exactly one
 * per-format routine. IPWorks Zip components handle the first five formats and TarGzip, CabInfo
 * from Microsoft.Deployment.Compression.Cab handles Cab, and SevenZipSharp handles 7z, with its
 * native library path set once in the constructor. Library error events, library exceptions and
 * the code's own checks mostly become an ActivityException through ThrowException. The boverwrite
 * property holds an overwrite flag copied from the config, which the overwrite event handlers
 * read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.IO;
using System.IO.Enumeration;
using System.Reflection;
using BelveNex.Plugins;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Constructs;
using BelveNex.Resources.Plugins.File;
using Microsoft.Deployment.Compression;
using Microsoft.Deployment.Compression.Cab;
using nsoftware.IPWorksZip;
using SevenZip;

namespace BelveNex.Plugins.File.Core
{
    using File = System.IO.File;

    /// <summary>
    /// Each call to compress or decompress creates its own library component. The only state that
    /// lasts between calls is the overwrite flag, the error code and the license string.
    /// </summary>
    public class CompClient : ICompression
    {
        /// <summary>
        /// Backing store for boverwrite. Zip compression, UnGZip and UnBZip2 write it before they
        /// start work, and the overwrite handlers read it while the library is running.
        /// </summary>
        private bool _boverwrite;
        /// <summary>
        /// Backing store for the public ErrorCode property.
        /// </summary>
        private int _errorCode;
        /// <summary>
        /// Passed to the constructor of every IPWorks Zip component (Zip, Jar, Tar, Gzip, Bzip2).
        /// It is public, so a caller can change it before compressing or decompressing.
        /// </summary>
        public string license = "YOUR_IPWORKSZIP_RUNTIME_LICENSE";

        public CompClient()
        {
            // The 7-Zip native library is looked up in the same folder as the executing assembly,
            // not in the current working directory.
            string apppath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string bit;

            // The DLL must match the bitness of the process, because a 64-bit process cannot load
            // a 32-bit native library. The path is set on static members, so it applies to every
            // SevenZipSharp object created later in the process.
            if (Environment.Is64BitProcess)
            {
                try
                {
                    // The path is built by concatenation with a backslash, so it is the Windows
                    // form of the assembly folder plus the file name.
                    bit = apppath + @"\7z64.dll";
                    SevenZip.SevenZipBase.SetLibraryPath(bit);
                    SevenZip.SevenZipCompressor.SetLibraryPath(bit);
                }
                catch
                {
                    // Any failure while setting the library path becomes ActionNotSupported.
                    // Because ThrowException always throws, constructing a CompClient then fails.
                    ThrowException((int)CompErrors.ActionNotSupported);               
                }
            }
            else
            {
                try
                {
                    bit = apppath + @"\7z.dll";
                    SevenZip.SevenZipBase.SetLibraryPath(bit);
                    // This branch sets the path through SevenZipExtractor, where the 64-bit branch
                    // uses SevenZipCompressor. Both branches also set it on SevenZipBase.
                    SevenZipExtractor.SetLibraryPath(bit);
                }
                catch
                {
                    ThrowException((int)CompErrors.ActionNotSupported);
                }
            }
           
        }


        #region Global Functions
        /// <summary>
        /// This function determins whether or not to create a zip, gzip, or tar file.
        /// then compresses the files with the config given.
        /// </summary>
        /// <param name="args"></param>
        /// <returns>void</returns>
        public void compress(TypeConfig args, IRuntimeContext context)
        {
            // Fails with FileNotFound when fileList is empty. This happens before any folder is
            // created, so a rejected call leaves the disk unchanged.
            compvalidate(args, context);
            // Creates only the parent folder of the archive path. The archive file itself is
            // written by the format routine.
            comppathvalidate(args, args.archivefile, context);
            
            // A Type value without a case below falls through silently. Nothing is written and no
            // error is raised.
            switch (args.Type)
            {
                case CompressionTypes.Zip:
                    
                    Zip(args, context);
                    break;
                case CompressionTypes.Jar:
                    Jar(args, context);
                    break;
                case CompressionTypes.GZip:
                    Gzip(args, context);
                    break;
                case CompressionTypes.Tar:
                    Tar(args, context);
                    break;
                case CompressionTypes.BZip2:
                    BZip2(args, context);
                    break;
                case CompressionTypes.TarGzip:
                    TarGZip(args, context);
                    break;
                case CompressionTypes.Cab:
                    Cab(args, context);
                    break;
                case CompressionTypes.SevenZip:
                    Seven_zip(args, context);
                    break;
            }
        }

        /// <summary>
        /// Creates the folder that will hold fpath when it is missing. For example,
        /// "C:\out\new\a.zip" creates "C:\out\new". A bare file name such as "a.zip" gives an empty
        /// directory name, so nothing is created and the archive lands in the current folder.
        /// </summary>
        private void comppathvalidate(TypeConfig arg, string fpath,IRuntimeContext context)
        {


            string direct = string.Empty;
            try
            {
                direct = Path.GetDirectoryName(fpath);
                // Directory.Exists returns false for an empty string. Without the IsNullOrEmpty
                // check, a bare file name would reach CreateDirectory with an empty path, which
                // throws.
                if (!Directory.Exists(direct) && !string.IsNullOrEmpty(direct))
                {

                    Directory.CreateDirectory(direct);

                }
            }
            catch
            {
                // The bare throw rethrows with the original stack trace. IO errors such as a bad
                // path or denied access therefore reach the caller as they are, not as
                // ActivityException.
                throw;
            }
        }

        /// <summary>
        /// This function determins whether or not to extract a zip, gzip, or tar file.
        /// then decompresses the files with the config given.
        /// </summary>
        /// <param name="args"></param>
        /// <returns>void</returns>
        public void decompress(TypeConfig args, IRuntimeContext context)
        {
            // Fails with ArchiveNotExist only when the list is empty. Whether each listed archive
            // exists is checked later, by the format routine or by the library.
            decompvalidate(args, context);
            // Unlike compression, the destination path itself is the folder that gets created, not
            // its parent.
            decomppathvalidate(args, args.destination, context);
            
            // As in compress, any type without a case here does nothing.
            switch (args.Type)
            {
                case CompressionTypes.Zip:
                    UnZip(args, context);
                    break;

                case CompressionTypes.Jar:
                    UnJar(args, context);
                    break;
                case CompressionTypes.GZip:
                    UnGZip(args, context);
                    break;
                case CompressionTypes.Tar:
                    UnTar(args, context);
                    break;
                case CompressionTypes.BZip2:
                    UnBZip2(args, context);
                    break;
                case CompressionTypes.TarGzip:
                    UnTarGZip(args, context);
                    break;
                case CompressionTypes.Cab:
                    UnCab(args, context);
                    break;
                case CompressionTypes.SevenZip:
                    UnSeven_zip(args, context);
                    break;
            }
        }

        /// <summary>
        /// Treats fpath as a folder and creates it with any missing parents. For example,
        /// "C:\out\x" is created whole when only "C:\out" exists.
        /// </summary>
        private void decomppathvalidate(TypeConfig arg, string fpath, IRuntimeContext context)
        {
            string direct = string.Empty;
            direct = fpath;
            try
            {
                // The folder is created only when it is missing and the path is not null. A null
                // destination is skipped here and left for the format routine to deal with.
                if (!(Directory.Exists(direct) || direct == null))
                {

                    Directory.CreateDirectory(direct);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs before decomppathvalidate, so an empty archive list never creates the destination
        /// folder.
        /// </summary>
        private void decompvalidate(TypeConfig args, IRuntimeContext context)
        {
            if (args.fileList.Count == 0)
            {
                ThrowException((int)CompErrors.ArchiveNotExist);
            }
        }

        private void compvalidate(TypeConfig args, IRuntimeContext context)
        {
            if (args.fileList.Count == 0)
            {
                ThrowException((int)CompErrors.FileNotFound);
            }

        }
        #endregion

        #region Global Compression
        /// <summary>
        /// Builds a zip archive, or updates an existing one. Entry names are derived from the
        /// source paths. When the archive already exists, it is scanned, and the overwrite, newer
        /// and append flags decide which files are added and which old entries are deleted or
        /// avoided by renaming. The chosen pairs are then written with AppendFiles or Compress.
        /// </summary>
        private void Zip(TypeConfig args, IRuntimeContext context)
        {
            Zip zip = new Zip(license);
            zip.OnError += new Zip.OnErrorHandler(zip_OnError);

            zip.ArchiveFile = args.archivefile;
            // complvl goes to the component without any range check. Cab and 7z clamp it
            // themselves.
            zip.CompressionLevel = args.complvl;
            zip.RecurseSubdirectories = args.brecsubdir;
            // Sets the shared overwrite flag from this config. It stays set after the call
            // returns.
            boverwrite = args.boverwrite;
            

            // Holds the name each file gets inside the archive, at the same index as its source
            // path in args.fileList. Every step below depends on that index pairing.
            List<string> stripeddirectoryNames = new List<string>();

            if (!string.IsNullOrEmpty(args.mask))
            {
                // The mask is handed to the library as its exclusion pattern. The filtering is
                // done by the component, not by this code.
                zip.ExcludedFiles = args.mask;
            }
            if (!string.IsNullOrEmpty(args.password))
            {
                zip.Password = args.password;
            }

            // Keeps folder structure relative to relativePath. For example, "C:\data\sub\a.txt"
            // with relativePath "C:\data\" becomes "sub\a.txt". Replace removes every occurrence
            // of relativePath, not just the leading one. Forward slashes become backslashes so
            // that names compare equal to the scanned entry names, which are normalised the same
            // way.
            if (args.bfolderstruct)
            {
                for (int i = 0; i < args.fileList.Count; i++)
                {
                    string cur = args.fileList[i];
                    cur = cur.Replace(args.relativePath, null).Replace('/', '\\');
                    stripeddirectoryNames.Add(cur);
                }
            }
            else
            {
                // Flattens each path to its last segment after either separator. For example,
                // "C:\data\sub\a.txt" becomes "a.txt". A path ending in a separator gives an empty
                // name, and two sources with the same file name give duplicate entry names.
                for (int i = 0; i < args.fileList.Count; i++)
                {
                    string cur = args.fileList[i];
                    string[] subdir = cur.Split(new char[] { '\\', '/' });
                    stripeddirectoryNames.Add(subdir[subdir.GetUpperBound(0)]);
                }
            }

            // filesToCompress1 holds source paths and filesToCompress2 holds entry names, kept in
            // parallel. Some branches below replace both lists with references to the input lists
            // rather than filling them.
            List<string> filesToCompress1 = new List<string>();
            List<string> filesToCompress2 = new List<string>();

            // Captured before the archive is touched, so the branch choice reflects the archive as
            // it was on entry.
            bool archiveExists = File.Exists(args.archivefile);


            try
            {
                if (archiveExists)
                {
                    
                    // Scan loads the existing entries into zip.Files, so their names and dates can
                    // be compared with the new files before anything is written.
                    zip.Scan();
                    // Maps each existing entry name, with backslashes, to its index in zip.Files.
                    // Dictionary.Add throws on a duplicate key, so an archive with two entries
                    // that normalise to the same name fails here with an ArgumentException, which
                    // the IPWorks catch below does not handle.
                    Dictionary<string, int> dir = new Dictionary<string, int>();
                    for (int x = 0; x < zip.Files.Count(); x++)
                    {
                        string temp = zip.Files[x].CompressedName;
                        temp = temp.Replace('/', '\\');
                        dir.Add(temp, x);
                    }
                    // With overwrite and newer set, an entry that already exists is replaced only
                    // when its source was written at the same time or later than the stored date.
                    // For example, a source from 10:05 replaces an entry dated 10:00, while a
                    // source from 09:55 is neither deleted nor added. Names not yet in the archive
                    // are always added.
                    if (args.boverwrite && args.bnewer)
                    {
                        List<string> deldir = new List<string>();
                        for (int i = 0; i < stripeddirectoryNames.Count; i++)
                        {
                            if (dir.ContainsKey(stripeddirectoryNames[i]))
                            {
                                int index = dir[stripeddirectoryNames[i]];
                                DateTime source = File.GetLastWriteTime(args.fileList[i]);
                                // CompressedDate is taken as a tick count and turned into a
                                // DateTime, then compared directly with the local last-write time
                                // of the source.
                                DateTime target = new DateTime(zip.Files[index].CompressedDate);
                                // A result of zero, meaning equal times, also counts as newer, so
                                // unchanged files are rewritten.
                                if (DateTime.Compare(source, target) >= 0)
                                {
                                    filesToCompress1.Add(args.fileList[i]);
                                    filesToCompress2.Add(stripeddirectoryNames[i]);

                                    string temp1 = stripeddirectoryNames[i];
                                    // Entry names go back to forward slashes for Delete, which
                                    // matches the form the archive stores, the reverse of the
                                    // normalisation used to build dir.
                                    temp1 = temp1.Replace('\\', '/');
                                    deldir.Add(temp1);
                                }
                                
                            }
                            else
                            {
                                filesToCompress1.Add(args.fileList[i]);
                                filesToCompress2.Add(stripeddirectoryNames[i]);
                            }
                        }
                        // Deletion waits until the loop ends, so every index read from dir refers
                        // to the entries as they were scanned, before the archive changes.
                        foreach (string s in deldir)
                        {
                            zip.Delete(s);
                        }
                    }
                    else if (args.boverwrite && !args.bnewer)
                    {
                        // With overwrite but not newer, every existing entry that shares a name
                        // with an input file is deleted, and then all inputs are added.
                        for (int i = 0; i < stripeddirectoryNames.Count; i++)
                        {
                            if (dir.ContainsKey(stripeddirectoryNames[i]))
                            {
                                string s = stripeddirectoryNames[i];
                                s = s.Replace('\\', '/');
                                zip.Delete(s);
                            }
                        }
                        // These are assignments of the same list objects, not copies. Later
                        // changes to stripeddirectoryNames therefore show up in filesToCompress2.
                        filesToCompress1 = args.fileList;
                        filesToCompress2 = stripeddirectoryNames;
                    }
                    else if (args.bappend && !args.boverwrite)
                    {
                        // With append and no overwrite, nothing is deleted. Each input whose name
                        // clashes gets a counter that grows from 1 until the name is free. For
                        // example, if "a.txt" and "a1.txt" both exist, the new entry becomes
                        // "a2.txt".
                        for (int i = 0; i < stripeddirectoryNames.Count; i++)
                        {

                            if (dir.ContainsKey(stripeddirectoryNames[i]))
                            {
                                //start here if the file and the directory exist lets create a multiple file with the same name
                                int x = 1;//our counter to get the lastest version of parsed file
                                // The dot test looks at the whole name. Names with an extension
                                // get the counter before it, and names without one get it at the
                                // end.
                                if (stripeddirectoryNames[i].Contains('.'))
                                {
                                    // Splits the name into the part before the extension and the
                                    // extension without its dot, for example "report.v2.txt" into
                                    // "report.v2" and "txt". Path.GetFileNameWithoutExtension also
                                    // drops any folder part of the name.
                                    string[] x2 = { Path.GetFileNameWithoutExtension(stripeddirectoryNames[i]), Path.GetExtension(stripeddirectoryNames[i]).TrimStart('.') };
                                   
                                    string temp = x2[0] + x.ToString()+ "."+ x2[1];
                                    // Only names already in the scanned archive are checked. Names
                                    // chosen earlier in this same loop are not added to dir.
                                    while (dir.ContainsKey(temp))
                                    {
                                        x++;
                                        temp = x2[0] + x.ToString() + "." + x2[1];
                                    }
                                    stripeddirectoryNames[i] = temp;
                                }
                                else
                                {
                                    string temp = stripeddirectoryNames[i] + x.ToString();
                                    while (dir.ContainsKey(temp))
                                    {
                                        x++;
                                        temp = stripeddirectoryNames[i] + x.ToString();
                                    }
                                    //if not ecension in the file just append the number to the end. DIR1 goes to DIR11
                                    stripeddirectoryNames[i] = temp;
                                }

                            }

                        }
                        filesToCompress1 = args.fileList;
                        filesToCompress2 = stripeddirectoryNames;
                    }
                    else
                    {
                        // Reached when the archive exists but neither overwrite nor append is set.
                        // All inputs are added under their derived names, and nothing is deleted
                        // or renamed first.
                        filesToCompress1 = args.fileList;
                        filesToCompress2 = stripeddirectoryNames;
                    }
                    // Clears the scanned entries so that only the new pairs added below are
                    // written. Deletions were already applied through Delete.
                    zip.Files.Clear();
                }
                else if (!File.Exists(args.archivefile) || args.boverwrite || args.bappend)
                {
                    filesToCompress1 = args.fileList;
                    filesToCompress2 = stripeddirectoryNames;
                }
                // Each ZIPFile pairs an entry name with its source path. For example,
                // ("sub\a.txt", "C:\data\sub\a.txt").
                for (int i = 0; i < filesToCompress2.Count; i++)
                {
                    zip.Files.Add(new ZIPFile(filesToCompress2[i], filesToCompress1[i]));
                }
                

                // File.Exists is checked again here. Any existing archive is updated with
                // AppendFiles whatever the flags say, while a missing archive is created by
                // Compress.
                if ((File.Exists(args.archivefile) && args.bappend) || (File.Exists(args.archivefile) && args.boverwrite))
                {
                    zip.AppendFiles();
                }
                else if (File.Exists(args.archivefile) && !args.boverwrite && !args.bappend)
                {
                    zip.AppendFiles();
                }
                else
                {
                    zip.Compress();
                }
                // Runs only after a successful write, so a failed compression leaves the archive
                // attribute as it was.
                CheckArchiveAttribute(args.archivefile, args.bArchiveAttributeOff);
            }
            catch (IPWorksZipZipException ex)
            {
                // The library exception's numeric code is passed to ThrowException, which always
                // throws an ActivityException chosen by that code.
                ThrowException(ex.Code);
            }
        }

        /// <summary>
        /// Mirrors Zip for jar archives, with three differences: no password is applied, the shared
        /// overwrite flag is not set, and an existing archive with neither overwrite nor append set
        /// is rejected instead of appended to.
        /// </summary>
        private void Jar(TypeConfig args, IRuntimeContext context)
        {
            Jar jar = new Jar(license);
            jar.OnError += new Jar.OnErrorHandler(jar_OnError);

            jar.ArchiveFile = args.archivefile;
            jar.CompressionLevel = args.complvl;
            // The default value of args.brecsubdir is not visible here, so the config decides
            // whether directory inputs are walked.
            jar.RecurseSubdirectories = args.brecsubdir;
            

            List<string> stripeddirectoryNames = new List<string>();

            if (!string.IsNullOrEmpty(args.mask))
            {
                jar.ExcludedFiles = args.mask;
            }

            if (args.bfolderstruct)
            {
                for (int i = 0; i < args.fileList.Count; i++)
                {
                    string cur = args.fileList[i];
                    cur = cur.Replace(args.relativePath, null).Replace('/', '\\');
                    stripeddirectoryNames.Add(cur);
                }
            }
            else
            {
                for (int i = 0; i < args.fileList.Count; i++)
                {
                    string cur = args.fileList[i];
                    string[] subdir = cur.Split(new char[] { '\\', '/' });
                    stripeddirectoryNames.Add(subdir[subdir.GetUpperBound(0)]);
                }
            }

            List<string> filesToCompress1 = new List<string>();
            List<string> filesToCompress2 = new List<string>();

            try
            {
                // The archive is scanned and reconciled only when it exists and overwrite or
                // append is requested. The branches inside follow the same newer, overwrite and
                // append rules as in Zip.
                if (File.Exists(args.archivefile) && (args.boverwrite || args.bappend))
                {
                    jar.Scan();
                    Dictionary<string, int> dir = new Dictionary<string, int>();
                    for (int x = 0; x < jar.Files.Count(); x++)
                    {
                        string temp = jar.Files[x].CompressedName;
                        temp = temp.Replace('/', '\\');
                        // As in Zip, a duplicate normalised name in the existing jar makes Add
                        // throw.
                        dir.Add(temp, x);
                    }
                    if (args.boverwrite && args.bnewer)
                    {
                        List<string> deldir = new List<string>();
                        for (int i = 0; i < stripeddirectoryNames.Count; i++)
                        {
                            if (dir.ContainsKey(stripeddirectoryNames[i]))
                            {
                                int index = dir[stripeddirectoryNames[i]];
                                DateTime source = File.GetLastWriteTime(args.fileList[i]);
                                DateTime target = new DateTime(jar.Files[index].CompressedDate);
                                if (DateTime.Compare(source, target) >= 0)
                                {
                                    filesToCompress1.Add(args.fileList[i]);
                                    filesToCompress2.Add(stripeddirectoryNames[i]);

                                    string temp1 = stripeddirectoryNames[i];
                                    temp1 = temp1.Replace('\\', '/');
                                    deldir.Add(temp1);
                                }

                            }
                            else
                            {
                                filesToCompress1.Add(args.fileList[i]);
                                filesToCompress2.Add(stripeddirectoryNames[i]);
                            }
                        }
                        foreach (string s in deldir)
                        {
                            jar.Delete(s);
                        }
                    }
                    else if (args.boverwrite && !args.bnewer)
                    {
                        for (int i = 0; i < stripeddirectoryNames.Count; i++)
                        {
                            if (dir.ContainsKey(stripeddirectoryNames[i]))
                            {
                                string s = stripeddirectoryNames[i];
                                s = s.Replace('\\', '/');
                                jar.Delete(s);
                            }
                        }
                        filesToCompress1 = args.fileList;
                        filesToCompress2 = stripeddirectoryNames;
                    }
                    else if (args.bappend && !args.boverwrite)
                    {
                        for (int i = 0; i < stripeddirectoryNames.Count; i++)
                        {

                            if (dir.ContainsKey(stripeddirectoryNames[i]))
                            {
                                //start here if the file and the directory exist lets create a multiple file with the same name
                                int x = 1;//our counter to get the lastest version of parsed file
                                if (stripeddirectoryNames[i].Contains('.'))
                                {
                                    string[] x2 = { Path.GetFileNameWithoutExtension(stripeddirectoryNames[i]), Path.GetExtension(stripeddirectoryNames[i]).TrimStart('.') };

                                    string temp = x2[0] + x.ToString() + "." + x2[1];
                                    while (dir.ContainsKey(temp))
                                    {
                                        x++;
                                        temp = x2[0] + x.ToString() + "." + x2[1];
                                    }
                                    stripeddirectoryNames[i] = temp;
                                }
                                else
                                {
                                    string temp = stripeddirectoryNames[i] + x.ToString();
                                    while (dir.ContainsKey(temp))
                                    {
                                        x++;
                                        temp = stripeddirectoryNames[i] + x.ToString();
                                    }
                                    //if not ecension in the file just append the number to the end. DIR1 goes to DIR11
                                    stripeddirectoryNames[i] = temp;
                                }
                            }

                        }
                        filesToCompress1 = args.fileList;
                        filesToCompress2 = stripeddirectoryNames;
                    }
                    else
                    {
                        filesToCompress1 = args.fileList;
                        filesToCompress2 = stripeddirectoryNames;
                    }
                    jar.Files.Clear();
                }
                else if (File.Exists(args.archivefile) && !args.boverwrite && !args.bappend)
                {
                    // ThrowException always throws, so an existing jar without overwrite or append
                    // stops here with InvalidArchive, and the jar is left untouched.
                    ThrowException((int)CompErrors.InvalidArchive);
                }
                else
                {
                    filesToCompress1 = args.fileList;
                    filesToCompress2 = stripeddirectoryNames;
                }
                for (int i = 0; i < filesToCompress2.Count; i++)
                {
                    jar.Files.Add(new JARFile(filesToCompress2[i], filesToCompress1[i]));
                }
                

                // Existing archives reaching this point always have overwrite or append set and
                // are appended to. A new jar is written by Compress.
                bool archiveExists = File.Exists(args.archivefile);
                if ((archiveExists && args.bappend) || (archiveExists && args.boverwrite))
                {
                    jar.AppendFiles();
                }
                else
                {
                    jar.Compress();
                }
                CheckArchiveAttribute(args.archivefile, args.bArchiveAttributeOff);
            }
            catch (IPWorksZipJarException ex)
            {
                ThrowException(ex.Code);
            }
        }

        /// <summary>
        /// Builds a plain, uncompressed tar. The scan, delete and rename rules match Jar. Tar has
        /// no compression level, so complvl is not used, and an existing archive is extended entry
        /// by entry with Append instead of AppendFiles.
        /// </summary>
        private void Tar(TypeConfig args, IRuntimeContext context)
        {
            Tar tar = new Tar(license);
            tar.OnError += new Tar.OnErrorHandler(tar_OnError);

            tar.ArchiveFile = args.archivefile;
            tar.RecurseSubdirectories = args.brecsubdir;
            // Turns off the gzip layer explicitly, because the same Tar component also produces
            // .tar.gz in TarGZip.
            tar.UseGzipCompression = false;
            

            List<string> stripeddirectoryNames = new List<string>();

            if (!string.IsNullOrEmpty(args.mask))
            {
                tar.ExcludedFiles = args.mask;
            }

            if (args.bfolderstruct)
            {
                for (int i = 0; i < args.fileList.Count; i++)
                {
                    string cur = args.fileList[i];
                    cur = cur.Replace(args.relativePath, null).Replace('/', '\\');
                    stripeddirectoryNames.Add(cur);
                }
            }
            else
            {
                for (int i = 0; i < args.fileList.Count; i++)
                {
                    string cur = args.fileList[i];
                    string[] subdir = cur.Split(new char[] { '\\', '/' });
                    stripeddirectoryNames.Add(subdir[subdir.GetUpperBound(0)]);
                }
            }

            List<string> filesToCompress1 = new List<string>();
            List<string> filesToCompress2 = new List<string>();

            try
            {
                // Existing entries are scanned only when the archive exists and overwrite or
                // append is set.
                if (File.Exists(args.archivefile) && (args.boverwrite || args.bappend))
                {
                    tar.Scan();
                    Dictionary<string, int> dir = new Dictionary<string, int>();
                    for (int x = 0; x < tar.Files.Count(); x++)
                    {
                        string temp = tar.Files[x].CompressedName;
                        temp = temp.Replace('/', '\\');
                        dir.Add(temp, x);
                    }
                    if (args.boverwrite && args.bnewer)
                    {
                        List<string> deldir = new List<string>();
                        for (int i = 0; i < stripeddirectoryNames.Count; i++)
                        {
                            if (dir.ContainsKey(stripeddirectoryNames[i]))
                            {
                                int index = dir[stripeddirectoryNames[i]];
                                DateTime source = File.GetLastWriteTime(args.fileList[i]);
                                DateTime target = new DateTime(tar.Files[index].CompressedDate);
                                if (DateTime.Compare(source, target) >= 0)
                                {
                                    filesToCompress1.Add(args.fileList[i]);
                                    filesToCompress2.Add(stripeddirectoryNames[i]);

                                    string temp1 = stripeddirectoryNames[i];
                                    temp1 = temp1.Replace('\\', '/');
                                    deldir.Add(temp1);
                                }

                            }
                            else
                            {
                                filesToCompress1.Add(args.fileList[i]);
                                filesToCompress2.Add(stripeddirectoryNames[i]);
                            }
                        }
                        foreach (string s in deldir)
                        {
                            tar.Delete(s);
                        }
                    }
                    else if (args.boverwrite && !args.bnewer)
                    {
                        for (int i = 0; i < stripeddirectoryNames.Count; i++)
                        {
                            if (dir.ContainsKey(stripeddirectoryNames[i]))
                            {
                                string s = stripeddirectoryNames[i];
                                s = s.Replace('\\', '/');
                                tar.Delete(s);
                            }
                        }
                        filesToCompress1 = args.fileList;
                        filesToCompress2 = stripeddirectoryNames;
                    }
                    else if (args.bappend && !args.boverwrite)
                    {
                        for (int i = 0; i < stripeddirectoryNames.Count; i++)
                        {

                            if (dir.ContainsKey(stripeddirectoryNames[i]))
                            {
                                //start here if the file and the directory exist lets create a multiple file with the same name
                                int x = 1;//our counter to get the lastest version of parsed file
                                if (stripeddirectoryNames[i].Contains('.'))
                                {
                                    string[] x2 = { Path.GetFileNameWithoutExtension(stripeddirectoryNames[i]), Path.GetExtension(stripeddirectoryNames[i]).TrimStart('.') };

                                    string temp = x2[0] + x.ToString() + "." + x2[1];
                                    while (dir.ContainsKey(temp))
                                    {
                                        x++;
                                        temp = x2[0] + x.ToString() + "." + x2[1];
                                    }
                                    stripeddirectoryNames[i] = temp;
                                }
                                else
                                {
                                    string temp = stripeddirectoryNames[i] + x.ToString();
                                    while (dir.ContainsKey(temp))
                                    {
                                        x++;
                                        temp = stripeddirectoryNames[i] + x.ToString();
                                    }
                                    //if not ecension in the file just append the number to the end. DIR1 goes to DIR11
                                    stripeddirectoryNames[i] = temp;
                                }
                            }

                        }
                        filesToCompress1 = args.fileList;
                        filesToCompress2 = stripeddirectoryNames;
                    }
                    else
                    {
                        filesToCompress1 = args.fileList;
                        filesToCompress2 = stripeddirectoryNames;
                    }
                    tar.Files.Clear();
                }
                else if (File.Exists(args.archivefile) && !args.boverwrite)
                {
                    ThrowException((int)CompErrors.InvalidArchive);
                }
                else
                {
                    filesToCompress1 = args.fileList;
                    filesToCompress2 = stripeddirectoryNames;
                }
                // Note the argument order: Append takes the source path first and the entry name
                // second, unlike the TARFile constructor below, which takes the name first.
                if ((File.Exists(args.archivefile) && args.bappend) || (File.Exists(args.archivefile) && args.boverwrite))
                {
                    for (int i = 0; i < filesToCompress1.Count; i++)
                    {
                        tar.Append(filesToCompress1[i], filesToCompress2[i]);
                    }
                    
                }
                else
                {
                    // A new archive is built from the full derived name list and fileList. The
                    // filesToCompress lists chosen above are not used on this path.
                    for (int i = 0; i < stripeddirectoryNames.Count; i++)
                    {
                        tar.Files.Add(new TARFile(stripeddirectoryNames[i], args.fileList[i]));
                    }
                    tar.Compress();
                }
                CheckArchiveAttribute(args.archivefile, args.bArchiveAttributeOff);
            }
            catch (IPWorksZipTarException ex)
            {
                ThrowException(ex.Code);
            }
        }

        /// <summary>
        /// Writes the first file with Compress, then adds each later file with Append, so one .gz
        /// archive ends up holding several gzip members. With append set, every file is appended,
        /// including the first. Mask and recursion settings are not used for gzip.
        /// </summary>
        private void Gzip(TypeConfig args, IRuntimeContext context)
        {
            try
            {
                Gzip gzip = new Gzip(license);
                gzip.OnError += new Gzip.OnErrorHandler(gzip_OnError);
                gzip.ArchiveFile = args.archivefile;
                // complvl is passed through unchecked, as for Zip and Jar.
                gzip.CompressionLevel = args.complvl;


                // The derived names are stored as each member's FileCompressedName. UnGZip reads
                // that name back when it extracts.
                List<string> stripeddirectoryNames = new List<string>();


                if (args.bfolderstruct)
                {
                    for (int i = 0; i < args.fileList.Count; i++)
                    {
                        string cur = args.fileList[i];
                        cur = cur.Replace(args.relativePath, null).Replace('/', '\\');
                        stripeddirectoryNames.Add(cur);
                    }
                }
                else
                {
                    for (int i = 0; i < args.fileList.Count; i++)
                    {
                        string cur = args.fileList[i];
                        string[] subdir = cur.Split(new char[] { '\\', '/' });
                        stripeddirectoryNames.Add(subdir[subdir.GetUpperBound(0)]);
                    }
                }

                if (args.bappend)
                {
                    for (int i = 0; i < args.fileList.Count; i++)
                    {
                        gzip.FileDecompressedName = args.fileList[i];
                        gzip.FileCompressedName = stripeddirectoryNames[i];
                        gzip.Append();
                    }
                }
                else
                {
                    // fileList[0] always exists here, because compvalidate has already rejected an
                    // empty list.
                    gzip.FileDecompressedName = args.fileList[0];
                    gzip.FileCompressedName = stripeddirectoryNames[0];
                    gzip.Compress();
                    for (int i = 1; i < args.fileList.Count; i++)
                    {
                        gzip.FileDecompressedName = args.fileList[i];
                        gzip.FileCompressedName = stripeddirectoryNames[i];
                        gzip.Append();
                    }

                }
                CheckArchiveAttribute(args.archivefile, args.bArchiveAttributeOff);
            }
            catch (IPWorksZipGzipException ex)
            {
                ThrowException(ex.Code);
            }
        }

        /// <summary>
        /// Bzip2 stores no entry name, so only source paths are set. As in Gzip, the first file is
        /// written with Compress and the rest with Append, unless append mode sends every file
        /// through Append.
        /// </summary>
        private void BZip2(TypeConfig args, IRuntimeContext context)
        {
            try
            {
                Bzip2 bzip2 = new Bzip2(license);
                bzip2.OnError += new Bzip2.OnErrorHandler(bzip2_OnError);
                bzip2.ArchiveFile = args.archivefile;
                

                if (args.bappend)
                {
                    for (int i = 0; i < args.fileList.Count; i++)
                    {
                        bzip2.FileDecompressedName = args.fileList[i];
                        bzip2.Append();
                    }
                }
                else
                {
                    // The single-file branch and the first step of the multi-file branch do the
                    // same thing. The loop below adds only files from index 1 onward.
                    if (args.fileList.Count == 1)
                    {
                        bzip2.FileDecompressedName = args.fileList[0];
                        bzip2.Compress();
                    }
                    else
                    {
                        bzip2.FileDecompressedName = args.fileList[0];
                        bzip2.Compress();
                        for (int i = 1; i < args.fileList.Count; i++)
                        {
                            bzip2.FileDecompressedName = args.fileList[i];
                            bzip2.Append();
                        }

                    }
                }
                CheckArchiveAttribute(args.archivefile, args.bArchiveAttributeOff);
                
            }
            catch (IPWorksZipBzip2Exception ex)
            {
                ThrowException(ex.Code);
            }
        }

        /// <summary>
        /// Always creates the archive from scratch with Compress. Unlike Tar, there is no scan,
        /// append or rename handling here. OverwriteFiles takes its value directly from the config.
        /// </summary>
        private void TarGZip(TypeConfig args, IRuntimeContext context)
        {
            try
            {
                Tar targzip = new Tar(license);
                targzip.ArchiveFile = args.archivefile;
                targzip.RecurseSubdirectories = args.brecsubdir;
                targzip.OverwriteFiles = args.boverwrite;
                // The same Tar component with its gzip layer turned on produces a .tar.gz file in
                // one pass.
                targzip.UseGzipCompression = true;

                List<string> stripeddirectoryNames = new List<string>();

                if (!string.IsNullOrEmpty(args.mask))
                {
                    targzip.ExcludedFiles = args.mask;
                }

                if (args.bfolderstruct)
                {
                    for (int i = 0; i < args.fileList.Count; i++)
                    {
                        string cur = args.fileList[i];
                        cur = cur.Replace(args.relativePath, null).Replace('/', '\\');
                        stripeddirectoryNames.Add(cur);
                    }
                }
                else
                {
                    for (int i = 0; i < args.fileList.Count; i++)
                    {
                        string cur = args.fileList[i];
                        string[] subdir = cur.Split(new char[] { '\\', '/' });
                        stripeddirectoryNames.Add(subdir[subdir.GetUpperBound(0)]);
                    }
                }

                // Each TARFile pairs the derived entry name with its source path, in the same
                // name-then-path order as in Tar.
                for (int i = 0; i < args.fileList.Count; i++)
                {
                    targzip.Files.Add(new TARFile(stripeddirectoryNames[i], args.fileList[i]));
                }
                targzip.Compress();
                CheckArchiveAttribute(args.archivefile, args.bArchiveAttributeOff);
            }
            catch (IPWorksZipTarException ex)
            {
                ThrowException(ex.Code);
            }
        }

        /// <summary>
        /// Builds a cabinet with CabInfo.PackFiles, passing the source paths and their derived
        /// names as parallel lists. Any exception, whether from IO or from the cabinet library, is
        /// reported as InvalidCompression.
        /// </summary>
        private void Cab(TypeConfig args, IRuntimeContext context)
        {
            try
            {
                CabInfo cab = new CabInfo(args.archivefile);
                List<string> stripeddirectoryNames = new List<string>();


                if (args.bfolderstruct)
                {
                    for (int i = 0; i < args.fileList.Count; i++)
                    {
                        string cur = args.fileList[i];
                        cur = cur.Replace(args.relativePath, null).Replace('/', '\\');
                        stripeddirectoryNames.Add(cur);
                    }
                }
                else
                {
                    for (int i = 0; i < args.fileList.Count; i++)
                    {
                        string cur = args.fileList[i];
                        string[] subdir = cur.Split(new char[] { '\\', '/' });
                        stripeddirectoryNames.Add(subdir[subdir.GetUpperBound(0)]);
                    }

                }

                // Clamps the level into the range 0 to 3 before the cast. For example, 9 becomes 3
                // and -2 becomes 0. The clamped value is written back into args, so the caller's
                // config object changes.
                if (args.complvl > 3)
                {
                    args.complvl = 3;
                }
                else if (args.complvl < 0)
                {
                    args.complvl = 0;
                }

                // The null source directory and null progress handler are passed straight through.
                // The file and name lists are read in parallel by index.
                cab.PackFiles(null, args.fileList, stripeddirectoryNames, (Microsoft.Deployment.Compression.CompressionLevel)args.complvl, null);
                CheckArchiveAttribute(args.archivefile, args.bArchiveAttributeOff);
            }
            catch
            {
                ThrowException((int)CompErrors.InvalidCompression);
            }
        }

        /// <summary>
        /// Writes a new 7z archive from fileList with SevenZipCompressor. When folder structure is
        /// not wanted, it then renames the entries in place by index. Mask, password and the append
        /// or overwrite flags are not used for 7z.
        /// </summary>
        private void Seven_zip(TypeConfig args, IRuntimeContext context)
        {
            

            try
            {

                SevenZipCompressor sevenzip = new SevenZipCompressor();

                // Keyed by the position of each file in fileList. ModifyArchive uses these keys as
                // entry indexes.
                Dictionary<int, string> stripeddirectoryNames = new Dictionary<int, string>();
                
                

                if (args.bfolderstruct)
                {
                    for (int i = 0; i < args.fileList.Count; i++)
                    {
                        string cur = args.fileList[i];
                        cur = cur.Replace(args.relativePath, null).Replace('/', '\\');
                        stripeddirectoryNames.Add(i,cur);
                    }
                }
                else
                {
                    for (int i = 0; i < args.fileList.Count; i++)
                    {
                        string cur = args.fileList[i];
                        string[] subdir = cur.Split(new char[] { '\\', '/' });
                        stripeddirectoryNames.Add(i, subdir[subdir.GetUpperBound(0)]);
                    }
                }

                // Clamps the level into the range 0 to 5 before casting it to
                // SevenZip.CompressionLevel. For example, 8 becomes 5.
                if (args.complvl > 5)
                {
                    args.complvl = 5;
                }
                else if (args.complvl < 0)
                {
                    args.complvl = 0;
                }
                sevenzip.CompressionLevel = (SevenZip.CompressionLevel)args.complvl;
               
                //create new archive
                using (FileStream fs = File.Create(args.archivefile))
                {
                    // File.Create truncates any existing archive, so 7z compression always
                    // replaces the file rather than adding to it. The using block closes the
                    // stream before ModifyArchive reopens the file.
                    sevenzip.CompressFiles(fs, args.fileList.ToArray());
                }

                if (args.bfolderstruct == false)
                {

                    // Renames entry i to the flattened name stored at key i, so it relies on entry
                    // i of the new archive coming from fileList[i]. The empty string is passed as
                    // the password argument.
                    sevenzip.ModifyArchive(args.archivefile, stripeddirectoryNames, "");
                }
                CheckArchiveAttribute(args.archivefile, args.bArchiveAttributeOff);
            }
            catch
            {
                // As with Cab, any failure is reported as InvalidCompression, including a failed
                // File.Create.
                ThrowException((int)CompErrors.InvalidCompression); 
            }
            
        }
        
        /// <summary>
        /// This function checks the AttributeOff argument and modifies the archivefile based
        /// on this argument.. true will clear the archive attribute,
        /// false option will not have any effect
        /// This function is only for compression only.
        /// </summary>
        /// <param name="archivefile"></param>
        /// <param name="AttributeOff"></param>
        private void CheckArchiveAttribute(string archivefile, bool AttributeOff)
        {
            // Only a true value does anything. For example, a file with the attributes
            // Archive|ReadOnly ends up ReadOnly only.
            if (AttributeOff)
            {
                // The bit is tested before the XOR. XOR toggles the bit, so this test is what
                // makes the call clear the attribute and never set it.
                if ((File.GetAttributes(@archivefile) & FileAttributes.Archive) == FileAttributes.Archive)
                {
                    File.SetAttributes(archivefile, (File.GetAttributes(archivefile) ^ FileAttributes.Archive));
                }
            }
        }
        #endregion

        #region Global Decompression

        /// <summary>
        /// Whether an entry matches one of the '|' separated wildcard masks, by its whole name or its file name
        /// </summary>
        private static bool IsExcluded(string mask, string entry)
        {
            // Splits the mask on '|' and tests each pattern both against the whole entry and
            // against the text after its last backslash. For example, mask "*.tmp|*.log" excludes
            // "sub\a.log" through its file-name part "a.log". With no backslash, LastIndexOf
            // returns -1, so the substring is the whole entry. The match ignores case by default.
            return mask.Split('|').Any(m => FileSystemName.MatchesSimpleExpression(m, entry) || FileSystemName.MatchesSimpleExpression(m, entry.Substring(entry.LastIndexOf('\\') + 1)));
        }

        /// <summary>
        /// Extracts every archive in fileList into one destination with a single reused Zip
        /// component. Before each extraction, the scanned entry names are rewritten according to
        /// the recursion and folder-structure flags, and when overwriting is off, a clash with an
        /// existing file stops the run before that archive is extracted.
        /// </summary>
        private void UnZip(TypeConfig args, IRuntimeContext context)
        {
            try
            {
                Zip zip = new Zip(license);
                zip.OnError += new Zip.OnErrorHandler(zip_OnError);

                zip.ExtractToPath = args.destination;
                zip.RecurseSubdirectories = args.brecsubdir;
                zip.OverwriteFiles = args.boverwrite;


                if (!string.IsNullOrEmpty(args.password))
                {
                    // The same password is applied to every archive in the list.
                    zip.Password = args.password;
                }
                foreach (string archive in args.fileList)
                {
                    zip.ArchiveFile = archive;
                    // Scan loads the entries of the current archive so that their DecompressedName
                    // values can be changed before Extract.
                    zip.Scan();

                    // Without recursion, top-level entries keep their names and entries inside
                    // folders get an empty name. For example, "a.txt" stays "a.txt" while
                    // "sub\a.txt" becomes "". Only backslashes are treated as separators here.
                    if (!args.brecsubdir)
                    {
                        for (int i = 0; i < zip.Files.Count; i++)
                        {
                            string[] temp3 = zip.Files[i].DecompressedName.Split(new char[] { '\\' });
                            if (temp3.GetUpperBound(0) == 0)
                            {
                                zip.Files[i].DecompressedName = temp3[temp3.GetUpperBound(0)];
                            }
                            else
                            {
                                zip.Files[i].DecompressedName = "";
                            }
                        }
                    }
                    else
                    {
                        // With recursion but without folder structure, every entry is flattened to
                        // its file name. For example, "sub\deep\a.txt" becomes "a.txt", so entries
                        // with the same file name in different folders map to one output path.
                        if (!args.bfolderstruct)
                        {
                            for (int i = 0; i < zip.Files.Count; i++)
                            {
                                string[] temp3 = zip.Files[i].DecompressedName.Split(new char[] { '\\' });
                                zip.Files[i].DecompressedName = temp3[temp3.GetUpperBound(0)];
                            }
                        }

                    }

                    if (!string.IsNullOrEmpty(args.mask))
                    {
                       // Set inside the loop with the same value for every archive. The filtering
                       // itself is done by the component during Extract.
                       zip.ExcludedFiles = args.mask;
                    }

                    //catches any error from trying to overwrite files that can not be overwritten
                       if (!zip.OverwriteFiles)
                       {
                           // The target is built by plain concatenation, so args.destination must
                           // end with a separator for the check to find the file. For example,
                           // "C:\out\" plus "a.txt" gives "C:\out\a.txt", while "C:\out" plus
                           // "a.txt" gives "C:\outa.txt". Masked entries are checked too, because
                           // the mask is applied only by the library.
                           for (int i = 0; i < zip.Files.Count; i++)
                           {
                               if (File.Exists(args.destination + zip.Files[i].DecompressedName))
                               {
                                   // This is thrown before Extract for the current archive, so
                                   // none of its files are written. Archives earlier in the list
                                   // have already been extracted. ActivityException is not caught
                                   // by the IPWorks catch below, so it reaches the caller
                                   // unchanged.
                                   throw new ActivityException(CompErrors.FileAlreadyExists, R.ErrorFileAlreadyExist_f, args.destination + zip.Files[i].DecompressedName); 
                               }
                           }
                       
                       }

                    // Extracts every entry that matches "*", using the rewritten names and the
                    // exclusion mask.
                    zip.Extract("*");
                }
            // Reset runs once after the last archive. An exception inside the loop skips it.
            zip.Reset();

            }
            catch (IPWorksZipZipException ex)
            {
                ThrowException(ex.Code);
            }
        }

        /// <summary>
        /// Same flow as UnZip for jar archives, without a password.
        /// </summary>
        private void UnJar(TypeConfig args,IRuntimeContext context)
        {
            try
            {
                Jar jar = new Jar(license);
                jar.OnError += new Jar.OnErrorHandler(jar_OnError);

                jar.ExtractToPath = args.destination;
                jar.RecurseSubdirectories = args.brecsubdir;
                jar.OverwriteFiles = args.boverwrite;

                
                foreach (string archive in args.fileList)
                {
                    jar.ArchiveFile = archive;
                    jar.Scan();

                    if (!args.brecsubdir)
                    {
                        for (int i = 0; i < jar.Files.Count; i++)
                        {
                            // As in UnZip, only entries with no backslash keep their names when
                            // recursion is off, and the rest are blanked.
                            string[] temp3 = jar.Files[i].DecompressedName.Split(new char[] { '\\' });
                            if (temp3.GetUpperBound(0) == 0)
                            {
                                jar.Files[i].DecompressedName = temp3[temp3.GetUpperBound(0)];
                            }
                            else
                            {
                                jar.Files[i].DecompressedName = "";
                            }
                        }
                    }
                    else
                    {
                        if (!args.bfolderstruct)
                        {
                            for (int i = 0; i < jar.Files.Count; i++)
                            {
                                string[] temp3 = jar.Files[i].DecompressedName.Split(new char[] { '\\' });
                                jar.Files[i].DecompressedName = temp3[temp3.GetUpperBound(0)];
                            }
                        }
                        
                    }

                    if (!string.IsNullOrEmpty(args.mask))
                    {
                        jar.ExcludedFiles = args.mask;
                    }

                    //catches any error from trying to overwrite files that can not be overwritten
                    if (!jar.OverwriteFiles)
                    {
                        for (int i = 0; i < jar.Files.Count; i++)
                        {
                            // The same concatenated existence check as UnZip, so the destination
                            // again needs a trailing separator.
                            if (File.Exists(args.destination + jar.Files[i].DecompressedName))
                            {
                                throw new ActivityException(CompErrors.FileAlreadyExists, R.ErrorFileAlreadyExist_f ,args.destination + jar.Files[i].DecompressedName);
                            }
                        }

                    }

                    jar.Extract("*");
                }
                jar.Reset();

            }
            catch (IPWorksZipJarException ex)
            {
                ThrowException(ex.Code);
            }
        }

        /// <summary>
        /// Restores each gzip archive to a single file in the destination. The output name comes
        /// from the name stored in the archive, or from the archive's own file name when none is
        /// stored. Overwrite decisions are left to the library's overwrite event.
        /// </summary>
        private void UnGZip(TypeConfig args,IRuntimeContext context)
        {
            try
            {
                Gzip gzip = new Gzip(license);
                gzip.OnError += new Gzip.OnErrorHandler(gzip_OnError);
                // GzipOverwrite answers each overwrite prompt with the boverwrite property, which
                // is why the flag is set on the next line before any extraction starts.
                gzip.OnOverwrite += new Gzip.OnOverwriteHandler(GzipOverwrite);

                boverwrite = args.boverwrite;
                foreach (string archive in args.fileList)
                {
                    gzip.ArchiveFile = archive;
                    gzip.Scan();
                    // Path.GetFileName drops any folder stored in the name, so every output lands
                    // directly in the destination. For example, a stored name of "logs\app.txt"
                    // gives destination\app.txt.
                    if (!string.IsNullOrEmpty(gzip.FileCompressedName))
                    {
                        gzip.FileDecompressedName = Path.Combine(args.destination, Path.GetFileName(gzip.FileCompressedName));
                    }
                    else
                    {
                        // Falls back to the archive's file name with ".gz" removed. For example,
                        // "C:\in\app.txt.gz" gives "app.txt". Replace removes every ".gz" in the
                        // name, not only the suffix.
                        gzip.FileDecompressedName = Path.Combine(args.destination, Path.GetFileName(archive).Replace(".gz", ""));
                    }
                    
                    gzip.ExtractAll();

                }
            }
            catch (IPWorksZipGzipException ex)
            {
                ThrowException(ex.Code);
            }
        }

        /// <summary>
        /// Same flow as UnZip for plain tar archives. The gzip layer is turned off so that the
        /// component reads uncompressed tar.
        /// </summary>
        private void UnTar(TypeConfig args, IRuntimeContext context)
        {
            try
            {
                Tar tar = new Tar(license);
                tar.OnError += new Tar.OnErrorHandler(tar_OnError);

                tar.ExtractToPath = args.destination;
                tar.RecurseSubdirectories = args.brecsubdir;
                tar.OverwriteFiles = args.boverwrite;
                tar.UseGzipCompression = false;

                foreach (string archive in args.fileList)
                {
                    tar.ArchiveFile = archive;
                    tar.Scan();

                    if (!args.brecsubdir)
                    {
                        for (int i = 0; i < tar.Files.Count; i++)
                        {
                            // Splits on backslash only, as in UnZip. Top-level names survive and
                            // nested ones are blanked when recursion is off.
                            string[] temp3 = tar.Files[i].DecompressedName.Split(new char[] { '\\' });
                            if (temp3.GetUpperBound(0) == 0)
                            {
                                tar.Files[i].DecompressedName = temp3[temp3.GetUpperBound(0)];
                            }
                            else
                            {
                                tar.Files[i].DecompressedName = "";
                            }
                        }
                    }
                    else
                    {
                        if (!args.bfolderstruct)
                        {
                            for (int i = 0; i < tar.Files.Count; i++)
                            {
                                string[] temp3 = tar.Files[i].DecompressedName.Split(new char[] { '\\' });
                                tar.Files[i].DecompressedName = temp3[temp3.GetUpperBound(0)];
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(args.mask))
                    {
                        tar.ExcludedFiles = args.mask;
                    }

                    //catches any error from trying to overwrite files that can not be overwritten
                    if (!tar.OverwriteFiles)
                    {
                        for (int i = 0; i < tar.Files.Count; i++)
                        {
                            // Plain concatenation again, so args.destination needs a trailing
                            // separator for the check to match existing files.
                            if (File.Exists(args.destination + tar.Files[i].DecompressedName))
                            {
                                throw new ActivityException(CompErrors.FileAlreadyExists, R.ErrorFileAlreadyExist_f, args.destination + tar.Files[i].DecompressedName);
                            }
                        }

                    }

                    tar.Extract("*");
                }

                // Called only after every archive has been extracted without an exception.
                tar.Reset();

            }
            catch (IPWorksZipTarException ex)
            {
                ThrowException(ex.Code);
            }
        }

        /// <summary>
        /// Unpacks each .bz2 archive into ExtractToPath. The output names are chosen by the
        /// library, and existing files are handled through the Bzip2Overwrite handler.
        /// </summary>
        private void UnBZip2(TypeConfig args, IRuntimeContext context)
        {
            try
            {
                Bzip2 bzip2 = new Bzip2(license);
                bzip2.OnError += new Bzip2.OnErrorHandler(bzip2_OnError);
                bzip2.OnOverwrite += new Bzip2.OnOverwriteHandler(Bzip2Overwrite);

                bzip2.ExtractToPath = args.destination;
                // Must be set before ExtractAll, because Bzip2Overwrite reads it when the library
                // reports an existing file.
                boverwrite = args.boverwrite;

                foreach (string archive in args.fileList)
                {
                    bzip2.ArchiveFile = archive;
                    bzip2.Scan();
                    bzip2.ExtractAll();
                }
                
            }
            catch (IPWorksZipBzip2Exception ex)
            {
                ThrowException(ex.Code);
            }
        }

        /// <summary>
        /// Same flow as UnTar, but with the gzip layer on, so .tar.gz archives are read in one
        /// pass.
        /// </summary>
        private void UnTarGZip(TypeConfig args, IRuntimeContext context)
        {
            try
            {
                Tar untargzip = new Tar(license);
                untargzip.OnError += new Tar.OnErrorHandler(tar_OnError);

                untargzip.ExtractToPath = args.destination;
                untargzip.RecurseSubdirectories = args.brecsubdir;
                untargzip.OverwriteFiles = args.boverwrite;
                untargzip.UseGzipCompression = true;

                foreach (string archive in args.fileList)
                {
                    untargzip.ArchiveFile = archive;
                    untargzip.Scan();

                    if (!args.brecsubdir)
                    {
                        for (int i = 0; i < untargzip.Files.Count; i++)
                        {
                            // The same non-recursive rule as UnTar: only entries with no backslash
                            // keep their names.
                            string[] temp3 = untargzip.Files[i].DecompressedName.Split(new char[] { '\\' });
                            if (temp3.GetUpperBound(0) == 0)
                            {
                                untargzip.Files[i].DecompressedName = temp3[temp3.GetUpperBound(0)];
                            }
                            else
                            {
                                untargzip.Files[i].DecompressedName = "";
                            }
                        }
                    }
                    else
                    {
                        if (!args.bfolderstruct)
                        {
                            for (int i = 0; i < untargzip.Files.Count; i++)
                            {
                                string[] temp3 = untargzip.Files[i].DecompressedName.Split(new char[] { '\\' });
                                untargzip.Files[i].DecompressedName = temp3[temp3.GetUpperBound(0)];
                            }
                        }
                        
                    }

                    if (!string.IsNullOrEmpty(args.mask))
                    {
                        untargzip.ExcludedFiles = args.mask;
                    }

                    //catches any error from trying to overwrite files that can not be overwritten
                    if (!untargzip.OverwriteFiles)
                    {
                        for (int i = 0; i < untargzip.Files.Count; i++)
                        {
                            // The same trailing-separator requirement as the other tar and zip
                            // checks.
                            if (File.Exists(args.destination + untargzip.Files[i].DecompressedName))
                            {
                                throw new ActivityException(CompErrors.FileAlreadyExists, R.ErrorFileAlreadyExist_f, args.destination + untargzip.Files[i].DecompressedName);
                            }
                        }

                    }

                    untargzip.Extract("*");
                }
                untargzip.Reset();
            }
            catch (IPWorksZipTarException ex)
            {
                ThrowException(ex.Code);
            }
        }

        /// <summary>
        /// Unpacks each cabinet by building parallel lists: paths inside the cabinet and target
        /// names under the destination. The lists are filtered by the recursion and
        /// folder-structure flags, then checked for clashes with existing files, then filtered by
        /// the mask, and finally passed to UnpackFiles.
        /// </summary>
        private void UnCab(TypeConfig args, IRuntimeContext context)
        {
            try
            {
                foreach (string archive in args.fileList)
                {
                    
                    // The CabInfo object is created before the existence check. If the archive is
                    // missing, the check below stops processing with InvalidArchive before any
                    // file is read.
                    CabInfo ci = new CabInfo(archive);
                    if (!File.Exists(archive))
                    {
                        // ThrowException always throws, so the return that follows is never
                        // reached. Archives earlier in the list remain extracted.
                        ThrowException((int)CompErrors.InvalidArchive);
                        return;
                    }
                    
                    // Each FullName is the cabinet path followed by the entry path, which is why
                    // the loops below split on ".cab\" to recover the path inside the cabinet.
                    IList<CabFileInfo> cabFiles = ci.GetFiles();
                    List<string> filePath = new List<string>();
                    List<string> fileName = new List<string>();
                    List<string> finalPath = new List<string>();
                    List<string> finalName = new List<string>();

                    // Without recursion, only entries whose inner path has no backslash are kept.
                    // For example, "C:\in\x.cab\a.txt" gives "a.txt", while
                    // "C:\in\x.cab\sub\a.txt" is skipped.
                    if (!args.brecsubdir)
                    {
                        for (int i = 0; i < cabFiles.Count; i++)
                        {
                            // The split text is case-sensitive and the last piece is used. For
                            // example, "C:\in\x.cab\sub\a.txt" gives the inner path "sub\a.txt".
                            string[] temp = cabFiles[i].FullName.Split(new string[] { ".cab\\" }, StringSplitOptions.None);
                            int x = temp.GetUpperBound(0);
                            if (!(temp[x].Contains("\\")))
                            {
                                filePath.Add(temp[temp.GetUpperBound(0)]);
                                fileName.Add(temp[temp.GetUpperBound(0)]);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < cabFiles.Count; i++)
                        {
                            string[] temp = cabFiles[i].FullName.Split(new string[] { ".cab\\" }, StringSplitOptions.None);
                            filePath.Add(temp[temp.GetUpperBound(0)]);
                            fileName.Add(temp[temp.GetUpperBound(0)]);
                        }

                        // When folder structure is not wanted, the target name becomes the entry's
                        // bare Name. "sub\a.txt" is still read from "sub\a.txt" but written as
                        // destination\a.txt.
                        if (!args.bfolderstruct)
                        {
                            for (int i = 0; i < cabFiles.Count; i++)
                            {
                                // Index i matches between cabFiles and fileName only because the
                                // recursive branch above adds one item for every cabinet entry.
                                fileName[i] = cabFiles[i].Name;
                            }
                        }
                    }

                    if (!args.boverwrite)
                    {
                        for (int i = 0; i < filePath.Count; i++)
                        {
                            // The target path is built with Path.Combine, so this check does not
                            // need a trailing separator on the destination. The first existing
                            // file stops the whole archive before anything from it is unpacked.
                            if (!File.Exists(Path.Combine(args.destination, fileName[i].Replace('\\', '/'))))
                            {
                                finalPath.Add(filePath[i]);
                                finalName.Add(fileName[i]);
                            }
                            else
                            {
                                // The path in the message is built by concatenation, so it can
                                // differ from the path that was actually checked.
                                throw new ActivityException(CompErrors.FileAlreadyExists, R.ErrorFileAlreadyExist_f,args.destination + fileName[i]);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < filePath.Count; i++)
                        {
                            finalPath.Add(filePath[i]);
                            finalName.Add(fileName[i]);
                        }
                    }
                    // The cleared lists are reused to hold the names that survive the mask below,
                    // in the same parallel order.
                    filePath.Clear();
                    fileName.Clear();

                    if (!string.IsNullOrEmpty(args.mask))
                    {
                        for (int i = 0; i < finalName.Count; i++)
                        {
                            // The mask is tested against the inner cabinet path, not the target
                            // name. For example, with mask "*.log", "sub\a.log" is dropped
                            // whatever name it would be written under.
                            if (!IsExcluded(args.mask, finalPath[i]))
                            {
                                filePath.Add(finalPath[i]);
                                fileName.Add(finalName[i]);
                            }
                        }
                    }
                    else
                    {
                        for (int i = 0; i < finalName.Count; i++)
                        {
                            filePath.Add(finalPath[i]);
                            fileName.Add(finalName[i]);
                        }
                    
                    }
                        // Inner paths and target names are read in parallel. An empty list after
                        // filtering still reaches UnpackFiles.
                        ci.UnpackFiles(filePath, args.destination, fileName);
                    
                }
            }
            catch
            {
                // Cabinet and IO errors are rethrown unchanged here, unlike Cab compression, which
                // turns them into InvalidCompression.
                throw;
            }

        }

        /// <summary>
        /// Opens each 7z archive with its own SevenZipExtractor, selects entry names by the
        /// recursion flag, checks for clashes with existing files, applies the mask, and extracts
        /// the survivors. The try/finally disposes the extractor even when an exception leaves the
        /// loop early.
        /// </summary>
        private void UnSeven_zip(TypeConfig args, IRuntimeContext context)
        {            
            SevenZipExtractor sevenzip = null;
            try
            {
                foreach (string f in args.fileList)
                {
                    sevenzip = new SevenZipExtractor(f);
                    // With bfolderstruct off, the extractor writes entries flat into the
                    // destination. The names used for the clash check below still include their
                    // folders.
                    sevenzip.PreserveDirectoryStructure = args.bfolderstruct;
                    
                    // The extractor has already been created by this point. The existence check
                    // still runs before any entry names are read.
                    if (!File.Exists(f))
                    {
                        ThrowException((int)CompErrors.InvalidArchive);
                        return;
                    }
                    
                    // ArchiveFileNames lists the entry paths. With recursion off, only those
                    // without a backslash are kept. For example, "a.txt" is kept and "sub\a.txt"
                    // is dropped.
                    ReadOnlyCollection<string> list = sevenzip.ArchiveFileNames;

                    List<string> filesToUnzip = new List<string>();
                    List<string> finalFilesToUnzip = new List<string>();

                    if (!args.brecsubdir)
                    {
                        foreach (string s in list)
                        {
                            if (!(s.Contains("\\")))
                            {
                                filesToUnzip.Add(s);
                            }
                        }
                    }
                    else 
                    {

                        foreach (string s in list)
                        {
                            filesToUnzip.Add(s);
                        } 
                    }


                    if (!args.boverwrite)
                    {
                        for (int i = 0; i < filesToUnzip.Count; i++)
                        {
                            // Path.Combine joins the destination and the entry path, and the first
                            // file found there stops the run before this archive is extracted.
                            if (!File.Exists(Path.Combine(args.destination, filesToUnzip[i].Replace('\\', '/'))))
                            {
                                finalFilesToUnzip.Add(filesToUnzip[i]);
                            }
                            else
                            {
                                throw new ActivityException(CompErrors.FileAlreadyExists, R.ErrorFileAlreadyExist_f,args.destination + filesToUnzip[i]);
                            }
                        }
                    }
                    else
                    {
                        foreach (string x in filesToUnzip)
                        {
                            finalFilesToUnzip.Add(x);
                        }
                    }
                    // filesToUnzip is cleared and refilled with the entries that survive the mask,
                    // which is the list actually extracted.
                    filesToUnzip.Clear();

                    if (!string.IsNullOrEmpty(args.mask))
                    {
                        for(int i = 0; i<finalFilesToUnzip.Count;i++)
                        {
                            // IsExcluded tests both the full entry path and its file-name part.
                            // For example, "sub\a.tmp" is dropped by mask "*.tmp".
                            if(!IsExcluded(args.mask, finalFilesToUnzip[i]))
                            {
                                filesToUnzip.Add(finalFilesToUnzip[i]);
                            }
                        }
                    }
                    else
                    {
                        foreach (string x in finalFilesToUnzip)
                        {
                            filesToUnzip.Add(x);
                        }
                    }
                    sevenzip.ExtractFiles(args.destination, filesToUnzip.ToArray());
                    // Disposing the extractor and then nulling the variable means the finally
                    // block does not dispose the same extractor a second time.
                    sevenzip.Dispose();
                    sevenzip = null;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                // Reached with a live extractor only when an exception or return left the loop
                // after the extractor was created.
                if (sevenzip != null)
                {
                    sevenzip.Dispose();
                }
            }
        }
        #endregion

        #region License & OverWrite
        /// <summary>
        /// A public flag shared by the overwrite handlers. Zip compression, UnGZip and UnBZip2 set
        /// it from the config, and it keeps its last value between calls.
        /// </summary>
        public bool boverwrite
        {
            get
            {
                return _boverwrite;
            }
            set { _boverwrite = value; }
        }

        /// <summary>
        /// Answers a zip overwrite prompt with the current boverwrite value. No component is
        /// subscribed to this handler.
        /// </summary>
        private void ZipOverwrite(object sender, ZipOverwriteEventArgs e)
        {
            e.Overwrite = boverwrite;
        }
        /// <summary>
        /// Subscribed in UnBZip2, where it lets the library replace an existing output file only
        /// when boverwrite is true.
        /// </summary>
        private void Bzip2Overwrite(object sender, Bzip2OverwriteEventArgs e)
        {
            e.Overwrite = boverwrite;
        }
        /// <summary>
        /// Subscribed in UnGZip, where it decides each overwrite prompt from the value UnGZip
        /// stored just before extraction.
        /// </summary>
        private void GzipOverwrite(object sender, GzipOverwriteEventArgs e)
        {
            e.Overwrite = boverwrite;
        }
        #endregion

        /// <summary>
        /// A public get/set wrapper over _errorCode. Nothing visible here assigns it.
        /// </summary>
        public int ErrorCode
        {
            get
            {
                return _errorCode;
            }
            set { _errorCode = value; }
        }

        #region EventHandlers
        /// <summary>
        /// Codes in the list are marked Ignore so the library carries on past them. Any other code
        /// goes to ThrowException, which throws from inside the event, so the exception surfaces
        /// out of the library call that raised it. To ignore more codes, add them to this list.
        /// </summary>
        private void zip_OnError(object sender, ZipErrorEventArgs e)
        {
            List<int> temp = new List<int>();
            temp.Add(127);
            if (temp.Contains(e.ErrorCode))
                e.Ignore = true;
            else
                ThrowException(e.ErrorCode);
        }
        /// <summary>
        /// Jar, tar, gzip and bzip2 ignore no codes: every error event becomes an ActivityException
        /// right away.
        /// </summary>
        private void jar_OnError(object sender, JarErrorEventArgs e)
        {
            ThrowException(e.ErrorCode);
        }
        private void tar_OnError(object sender, TarErrorEventArgs e)
        {
            ThrowException(e.ErrorCode);
        }
        private void gzip_OnError(object sender, GzipErrorEventArgs e)
        {
            ThrowException(e.ErrorCode);
        }
        private void bzip2_OnError(object sender, Bzip2ErrorEventArgs e)
        {
            ThrowException(e.ErrorCode);
        }
        #endregion

       

        #region UniqueGlobalFunctions
        /// <summary>
        /// This functions handles the interpretation of any error codes thrown
        /// from the third party library or the 7zip dlls and converts them
        /// to strings that can be passed as an exception
        /// </summary>
        /// <param name="err"></param>
        /// <returns></returns>
        ///
        private void ThrowException(int err)
        {
            // Never returns normally. Every path throws an ActivityException. Library codes 101 to
            // 105, 111, 112 and 120 map to specific CompErrors values, with 101, 102 and 104 all
            // becoming InvalidArchive, and the code's own CompErrors values map to themselves. Any
            // other number becomes InvalidCompression. C# rejects duplicate case labels, so a
            // CompErrors value equal to one of these literals would not compile.
            switch (err)
            {
                case (int)CompErrors.ActionNotSupported:
                    throw new ActivityException(CompErrors.ActionNotSupported, R.ErrorActionNotSupported);
                
                case 111:
                    throw new ActivityException(CompErrors.CouldNotOpenArchive, R.ErrorCouldNotOpenArchive);
                case 112:
                    throw new ActivityException(CompErrors.AccessDenied, R.ErrorAccessDenied);
                case 120:
                    throw new ActivityException(CompErrors.ArchiveIsBusy, R.ErrorArchiveIsBusy);
                case (int)CompErrors.FileNotFound:
                    throw new ActivityException(CompErrors.FileNotFound, R.ErrorFileNotFound);//thrown for not setting file(s) to compress
                case (int)CompErrors.ArchiveNotExist:
                    throw new ActivityException(CompErrors.ArchiveNotExist, R.ErrorArchiveNotExist);//thrown for having the file(s) set to decompress do not exist
                case (int)CompErrors.InvalidArchive:
                    throw new ActivityException(CompErrors.InvalidArchive, R.ErrorInvalidArchive);
                case 103:
                    throw new ActivityException(CompErrors.CouldNotReadArchive, R.ErrorCouldNotReadArchive);
                case 102:
                    throw new ActivityException(CompErrors.InvalidArchive, R.ErrorInvalidArchive);
                case 104:
                    throw new ActivityException(CompErrors.InvalidArchive, R.ErrorInvalidArchive);
                case 101:
                    throw new ActivityException(CompErrors.InvalidArchive, R.ErrorInvalidArchive);
                case (int)CompErrors.InvalidCompression:
                    throw new ActivityException(CompErrors.InvalidCompression, R.ErrorInvalidCompression);
                case 105:
                    throw new ActivityException(CompErrors.InvalidPassword, R.ErrorInvalidPassword);
                case (int)CompErrors.NoFileDecompressed:
                    throw new ActivityException(CompErrors.NoFileDecompressed, R.ErrorNoFileDecompressed);
                case (int)CompErrors.FileAlreadyExists:
                    // This message carries no file path, unlike the ActivityException thrown
                    // directly by the extraction routines, which passes the clashing path to
                    // R.ErrorFileAlreadyExist_f.
                    throw new ActivityException(CompErrors.FileAlreadyExists, R.ErrorFileAlreadyExist);//thrown for a file at the destination that may not be overwritten
                default:
                    throw new ActivityException(CompErrors.InvalidCompression, R.ErrorInvalidCompression);//thrown for any other error of the library


            }
        }

        #endregion
    }
}

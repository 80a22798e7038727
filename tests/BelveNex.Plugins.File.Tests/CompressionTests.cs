/*
 * Packs the files under in with AMCOMPRESSION compress steps, unpacks them with decompress steps,
 * and checks the unpacked names, their text and the error codes the steps raise. Write creates a
 * file together with its folders. Files lists a folder's files recursively as sorted,
 * slash-separated relative paths, so results can be compared with literal arrays. The steps in a
 * test run in order, because each decompress reads the archive an earlier compress wrote. Failures
 * are checked through the Code of the ActivityException thrown out of Run.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using BelveNex.Plugins;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Core;
using Xunit;

namespace BelveNex.Plugins.File.Tests
{
    /// <summary>Compression steps run from their AML through CompressionRuntime and CompClient.</summary>
    public class CompressionTests : TaskFolder
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this constructor runs again before every
        /// test. It writes in/a.txt, in/b.log and in/sub/c.txt, and the assertions compare against
        /// the texts alpha, bravo and charlie.
        /// </summary>
        public CompressionTests()
        {
            Write("in/a.txt", "alpha");
            Write("in/b.log", "bravo");
            Write("in/sub/c.txt", "charlie");
        }

        /// <summary>
        /// The parent folder is created first because WriteAllText does not create missing
        /// directories. An existing file is overwritten, which lets later tests rewrite in/a.txt or
        /// place a file in out before unpacking.
        /// </summary>
        private void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(P(path)));
            System.IO.File.WriteAllText(P(path), text);
        }

        /// <summary>
        /// Makes each path relative to the folder, turns backslashes into slashes and sorts the
        /// result. This keeps the comparison independent of the platform's separator and of
        /// enumeration order. For example, out holding a.txt, b.log and sub\c.txt gives a.txt,
        /// b.log, sub/c.txt.
        /// </summary>
        private string[] Files(string folder)
        {
            return Directory.GetFiles(P(folder), "*", SearchOption.AllDirectories).Select(f => Path.GetRelativePath(P(folder), f).Replace('\\', '/')).OrderBy(f => f).ToArray();
        }

        /// <summary>
        /// The same expectations apply to all six multi-file archive types: the whole in tree
        /// packed with its subfolders comes back unchanged under out.
        /// </summary>
        [Theory]
        [InlineData("zip", "a.zip")]
        [InlineData("jar", "a.jar")]
        [InlineData("tar", "a.tar")]
        [InlineData("tar+gzip", "a.tar.gz")]
        [InlineData("cab", "a.cab")]
        [InlineData("7zip", "a.7z")]
        public void ArchiveRoundTripKeepsNamesAndBytes(string type, string archive)
        {
            // SUBFOLDERS brings in sub/c.txt, and KEEPFOLDERSTRUCT keeps it under sub, which is
            // why the expected list has sub/c.txt rather than c.txt.
            Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in")}\" ARCHIVEFILE=\"{P(archive)}\" TYPE=\"{type}\" SUBFOLDERS=\"YES\" KEEPFOLDERSTRUCT=\"YES\" />");
            Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P(archive)}\" DESTINATION=\"{P("out")}\" TYPE=\"{type}\" />");
            Assert.Equal(new[] { "a.txt", "b.log", "sub/c.txt" }, Files("out"));
            Assert.Equal("charlie", System.IO.File.ReadAllText(P("out/sub/c.txt")));
        }

        /// <summary>
        /// gzip and bzip2 each hold a single file, so the source here is one file, not a folder.
        /// </summary>
        [Theory]
        [InlineData("gzip", "a.txt.gz")]
        [InlineData("bzip2", "a.txt.bz2")]
        public void SingleFileRoundTripKeepsBytes(string type, string archive)
        {
            Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in/a.txt")}\" ARCHIVEFILE=\"{P(archive)}\" TYPE=\"{type}\" />");
            Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P(archive)}\" DESTINATION=\"{P("out")}\" TYPE=\"{type}\" />");
            // Only the one file may come out, and it must be named a.txt, not the archive name.
            Assert.Equal(new[] { "a.txt" }, Files("out"));
            Assert.Equal("alpha", System.IO.File.ReadAllText(P("out/a.txt")));
        }

        [Fact]
        public void ZipWithWrongPasswordRaisesInvalidPassword()
        {
            // The mask selects .txt files, and PASSWORD protects the archive.
            Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in/*.txt")}\" ARCHIVEFILE=\"{P("s.zip")}\" TYPE=\"zip\" PASSWORD=\"right\" />");
            // This decompress gives no TYPE. A wrong password must raise InvalidPassword and not
            // unpack anything usable.
            ActivityException ex = Assert.Throws<ActivityException>(() => Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P("s.zip")}\" DESTINATION=\"{P("out")}\" PASSWORD=\"wrong\" />"));
            Assert.Equal(CompErrors.InvalidPassword, ex.Code);
            // Retrying with the right password on the same archive must succeed, so the failed
            // attempt left the archive intact.
            Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P("s.zip")}\" DESTINATION=\"{P("out")}\" PASSWORD=\"right\" />");
            Assert.Equal("alpha", System.IO.File.ReadAllText(P("out/a.txt")));
        }

        [Theory]
        [InlineData("zip", "a.zip")]
        [InlineData("cab", "a.cab")]
        public void ExistingFileIsKeptUnlessOverwriteIsOn(string type, string archive)
        {
            Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in")}\" ARCHIVEFILE=\"{P(archive)}\" TYPE=\"{type}\" SUBFOLDERS=\"YES\" KEEPFOLDERSTRUCT=\"YES\" />");
            // Places an old copy of c.txt where the first decompress will try to write.
            Write("out/sub/c.txt", "old");
            // Without OVERWRITE the clash raises FileAlreadyExists. The old text must still be
            // there afterwards, so the clash is detected before anything is written over it.
            ActivityException ex = Assert.Throws<ActivityException>(() => Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P(archive)}\" DESTINATION=\"{P("out")}\" TYPE=\"{type}\" />"));
            Assert.Equal(CompErrors.FileAlreadyExists, ex.Code);
            Assert.Equal("old", System.IO.File.ReadAllText(P("out/sub/c.txt")));
            // With OVERWRITE=YES the same unpack replaces old with charlie.
            Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P(archive)}\" DESTINATION=\"{P("out")}\" TYPE=\"{type}\" OVERWRITE=\"YES\" />");
            Assert.Equal("charlie", System.IO.File.ReadAllText(P("out/sub/c.txt")));
        }

        [Fact]
        public void NewerOnlyReplacesOlderEntriesAndAppendRenamesClashes()
        {
            // Trace: this step stores a.txt holding alpha. Next, in/a.txt is rewritten as older
            // and backdated two days. With ISNEWER the archived alpha entry is then the newer one
            // and must stay. APPEND then adds the same name again, and the clash is stored as
            // a1.txt holding older.
            Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in/a.txt")}\" ARCHIVEFILE=\"{P("a.zip")}\" TYPE=\"zip\" />");
            Write("in/a.txt", "older");
            // Backdating makes the source older than the entry stored a moment ago. The ISNEWER
            // step then has to keep alpha.
            System.IO.File.SetLastWriteTime(P("in/a.txt"), DateTime.Now.AddDays(-2));
            Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in/a.txt")}\" ARCHIVEFILE=\"{P("a.zip")}\" TYPE=\"zip\" OVERWRITE=\"YES\" ISNEWER=\"YES\" />");
            // APPEND without OVERWRITE keeps the existing a.txt entry, and the second copy gets a
            // number added to its name.
            Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in/a.txt")}\" ARCHIVEFILE=\"{P("a.zip")}\" TYPE=\"zip\" APPEND=\"YES\" />");
            Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P("a.zip")}\" DESTINATION=\"{P("out")}\" />");
            Assert.Equal(new[] { "a.txt", "a1.txt" }, Files("out"));
            Assert.Equal("alpha", System.IO.File.ReadAllText(P("out/a.txt")));
            Assert.Equal("older", System.IO.File.ReadAllText(P("out/a1.txt")));
        }

        [Fact]
        public void AppendRenamesAClashBeforeItsLastExtension()
        {
            Write("in/r.v1.txt", "one");
            // The same r.v1.txt is added twice, the second time with APPEND.
            Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in/r.v1.txt")}\" ARCHIVEFILE=\"{P("r.tar")}\" TYPE=\"tar\" />");
            Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in/r.v1.txt")}\" ARCHIVEFILE=\"{P("r.tar")}\" TYPE=\"tar\" APPEND=\"YES\" />");
            Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P("r.tar")}\" DESTINATION=\"{P("out")}\" TYPE=\"tar\" />");
            // The number goes before the last extension only: r.v1 plus 1 plus .txt gives
            // r.v11.txt, not r1.v1.txt.
            Assert.Equal(new[] { "r.v1.txt", "r.v11.txt" }, Files("out"));
        }

        [Fact]
        public void MaskAndFolderStructureChooseTheEntries()
        {
            // SUBFOLDERS without KEEPFOLDERSTRUCT stores c.txt without its sub folder, and EXCLUDE
            // drops b.log, so flat receives a.txt and c.txt.
            Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in")}\" ARCHIVEFILE=\"{P("flat.zip")}\" TYPE=\"zip\" SUBFOLDERS=\"YES\" EXCLUDE=\"*.log\" />");
            Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P("flat.zip")}\" DESTINATION=\"{P("flat")}\" />");
            Assert.Equal(new[] { "a.txt", "c.txt" }, Files("flat"));
            Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in")}\" ARCHIVEFILE=\"{P("tree.zip")}\" TYPE=\"zip\" SUBFOLDERS=\"YES\" KEEPFOLDERSTRUCT=\"YES\" />");
            // tree.zip does keep sub/c.txt, but CREATEFOLDERS=NO on unpacking puts every entry
            // straight into tree, giving three names at the top level.
            Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P("tree.zip")}\" DESTINATION=\"{P("tree")}\" CREATEFOLDERS=\"NO\" />");
            Assert.Equal(new[] { "a.txt", "b.log", "c.txt" }, Files("tree"));
        }

        [Theory]
        [InlineData("jar", "a.jar")]
        [InlineData("tar", "a.tar")]
        public void ExistingArchiveIsKeptWithoutOverwriteOrAppend(string type, string archive)
        {
            Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in/a.txt")}\" ARCHIVEFILE=\"{P(archive)}\" TYPE=\"{type}\" />");
            // Compressing into an existing jar or tar without OVERWRITE or APPEND must raise
            // InvalidArchive.
            ActivityException ex = Assert.Throws<ActivityException>(() => Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in/b.log")}\" ARCHIVEFILE=\"{P(archive)}\" TYPE=\"{type}\" />"));
            Assert.Equal(CompErrors.InvalidArchive, ex.Code);
            // Unpacking afterwards shows the archive still holds a.txt and not b.log, so the
            // refused step left it unchanged.
            Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P(archive)}\" DESTINATION=\"{P("out")}\" TYPE=\"{type}\" />");
            Assert.Equal("alpha", System.IO.File.ReadAllText(P("out/a.txt")));
            Assert.False(System.IO.File.Exists(P("out/b.log")));
        }

        [Theory]
        [InlineData("zip", "a.zip")]
        [InlineData("cab", "a.cab")]
        [InlineData("7zip", "a.7z")]
        public void ExcludeMaskIsAWildcardOnUnpacking(string type, string archive)
        {
            Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in")}\" ARCHIVEFILE=\"{P(archive)}\" TYPE=\"{type}\" SUBFOLDERS=\"YES\" KEEPFOLDERSTRUCT=\"YES\" />");
            // EXCLUDE on decompress acts as a wildcard against entry names: b.log is skipped,
            // while a.txt and sub/c.txt still come out.
            Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P(archive)}\" DESTINATION=\"{P("out")}\" TYPE=\"{type}\" EXCLUDE=\"*.log\" />");
            Assert.Equal(new[] { "a.txt", "sub/c.txt" }, Files("out"));
        }

        [Fact]
        public void GzipNameWithItsFoldersIsUnpackedIntoTheDestination()
        {
            // some programs keep the file's full path in the header
            string stored = P("elsewhere/a.txt");
            // Compresses alpha into memory. leaveOpen true keeps body usable after the GZipStream
            // is disposed, and that disposal writes the end of the stream before ToArray reads it.
            MemoryStream body = new MemoryStream();
            using (GZipStream gz = new GZipStream(body, CompressionLevel.Optimal, true))
                gz.Write(Encoding.ASCII.GetBytes("alpha"));
            byte[] b = body.ToArray();
            // Byte 3 of a gzip header is the flag byte. Bit value 8 is FNAME, which says a
            // zero-terminated file name follows the 10-byte fixed header.
            b[3] |= 8;
            // Splices the stored path and its terminator between the 10 header bytes and the
            // compressed data, so the header now carries a name that includes folders.
            System.IO.File.WriteAllBytes(P("a.txt.gz"), b.Take(10).Concat(Encoding.ASCII.GetBytes(stored + "\0")).Concat(b.Skip(10)).ToArray());
            // The entry must land in out as a.txt, and nothing may be written at the path stored
            // in the header.
            Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P("a.txt.gz")}\" DESTINATION=\"{P("out")}\" TYPE=\"gzip\" />");
            Assert.Equal("alpha", System.IO.File.ReadAllText(P("out/a.txt")));
            Assert.False(System.IO.File.Exists(stored));
        }

        [Fact]
        public void EmptySelectionRaisesFileNotFound()
        {
            // A mask that matches no file raises FileNotFound.
            ActivityException ex = Assert.Throws<ActivityException>(() => Run($"<AMCOMPRESSION ACTIVITY=\"compress\" SOURCE=\"{P("in/*.none")}\" ARCHIVEFILE=\"{P("e.zip")}\" TYPE=\"zip\" />"));
            Assert.Equal(CompErrors.FileNotFound, ex.Code);
            // A decompress of an archive that does not exist raises ArchiveNotExist, a different
            // code from FileNotFound.
            ex = Assert.Throws<ActivityException>(() => Run($"<AMCOMPRESSION ACTIVITY=\"decompress\" ARCHIVEFILE=\"{P("none.zip")}\" DESTINATION=\"{P("out")}\" />"));
            Assert.Equal(CompErrors.ArchiveNotExist, ex.Code);
        }
    }
}

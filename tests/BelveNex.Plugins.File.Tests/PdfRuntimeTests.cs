/*
 * The tests cover page editing, encryption, attachments and document info, each step run as AML
 * through the inherited Run and each result counted or read back with PdfPig. NewPdf makes its
 * test files only through steps. It saves a new-file session, then merges one-page copies onto it
 * to add pages. UnsignedPermissions edits the raw bytes of an encrypted file, rewriting its /P
 * entry and moving the cross-reference offsets that follow. A session named by SESSION lasts from
 * its create_session to its end_session across separate Run calls, and steps that name it must
 * fall in between.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using BelveNex.Plugins;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Utility;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using UglyToad.PdfPig;
using Xunit;

namespace BelveNex.Plugins.File.Tests
{
    /// <summary>PDF steps run from their AML through PdfRuntime and PdfClient, results read back with PdfPig.</summary>
    public class PdfRuntimeTests : TaskFolder
    {

        /// <summary>
        /// P leaves a rooted path unchanged (Path.Combine returns the second path when it is
        /// rooted), so this accepts both bare names and the full paths from Directory.GetFiles.
        /// </summary>
        private int Pages(string file, string password = null)
        {
            using (UglyToad.PdfPig.PdfDocument pdf = UglyToad.PdfPig.PdfDocument.Open(P(file), new ParsingOptions { Password = password }))
                return pdf.NumberOfPages;
        }

        /// <summary>A new file of the given pages, made through a new-file session; page n reads "page n".</summary>
        private void NewPdf(string file, int pages)
        {
            // The session is named after the file, so NewPdf calls for different files do not
            // share a session.
            Run($"<AMPDF ACTIVITY=\"create_session\" SESSION=\"{file}\" PDFDOCUMENTFROM=\"new_file\" NEWPDF=\"{P(file)}\" />");
            Run($"<AMPDF ACTIVITY=\"end_session\" SESSION=\"{file}\" SAVETYPE=\"save\" />");
            string pdf = P(file);
            // A one-page copy is kept as ".one" so that each merge adds exactly one page. For
            // example, pages = 3 runs two merges, giving 1+1+1 pages.
            System.IO.File.Copy(pdf, pdf + ".one", true);
            for (int n = 2; n <= pages; n++)
                Run($"<AMPDF ACTIVITY=\"merge\" SOURCE=\"{pdf}\" MERGE=\"{pdf}.one\" />");
        }

        [Fact]
        public void SessionMergeDeleteAndInsertChangeThePages()
        {
            // a.pdf gets 3 pages and b.pdf gets 2.
            NewPdf("a.pdf", 3);
            NewPdf("b.pdf", 2);
            Assert.Equal(3, Pages("a.pdf"));
            Run($"<AMPDF ACTIVITY=\"create_session\" SESSION=\"s\" PDFDOCUMENTFROM=\"existing_file\" SOURCE=\"{P("a.pdf")}\" />");
            Run($"<AMPDF ACTIVITY=\"merge\" SESSION=\"s\" MERGE=\"{P("b.pdf")}\" />");
            // save_as in the middle of the session writes the 5-page state to five.pdf while the
            // session stays open.
            Run($"<AMPDF ACTIVITY=\"save\" SESSION=\"s\" SAVETYPE=\"save_as\" DESTINATION=\"{P("five.pdf")}\" />");
            // Deleting pages 1 and 2 in the session leaves 5 - 2 = 3 pages, which end_session
            // writes to c.pdf.
            Run("<AMPDF ACTIVITY=\"delete\" SESSION=\"s\" PAGE=\"1,2\" />");
            Run($"<AMPDF ACTIVITY=\"end_session\" SESSION=\"s\" SAVETYPE=\"save_as\" DESTINATION=\"{P("c.pdf")}\" />");
            Assert.Equal(5, Pages("five.pdf"));
            Assert.Equal(3, Pages("c.pdf"));
            // a.pdf still has 3 pages because the session saved only to other paths.
            Assert.Equal(3, Pages("a.pdf"));
            // Inserting b.pdf's 2 pages into the 3-page c.pdf at location 1 gives 5 pages.
            Run($"<AMPDF ACTIVITY=\"insert\" SOURCE=\"{P("c.pdf")}\" EXTRACTPDF=\"{P("b.pdf")}\" LOCATION=\"1\" />");
            Assert.Equal(5, Pages("c.pdf"));
        }

        [Fact]
        public void SplitAndExtractPagesWriteFiles()
        {
            NewPdf("a.pdf", 4);
            Directory.CreateDirectory(P("split"));
            Run($"<AMPDF ACTIVITY=\"split\" SOURCE=\"{P("a.pdf")}\" SPLIT=\"half\" SPLITFOLDER=\"{P("split")}\" />");
            // GetFiles returns full paths in no fixed order, so they are sorted before the page
            // counts are compared.
            Assert.Equal(new[] { 2, 2 }, Directory.GetFiles(P("split")).OrderBy(f => f).Select(f => Pages(f)));
            // The range 2-3 includes both ends, so it gives 2 pages.
            Run($"<AMPDF ACTIVITY=\"extract\" SOURCE=\"{P("a.pdf")}\" EXTRACT=\"page\" PAGE=\"2-3\" DESTINATIONFILE=\"{P("part.pdf")}\" />");
            Assert.Equal(2, Pages("part.pdf"));
        }

        /// <summary>Rewrites the file's /P as the same 32 bits unsigned, as some writers put it, and moves the offsets after it.</summary>
        private void UnsignedPermissions(string file)
        {
            // Latin1 keeps each byte as one char, so string indexes are byte offsets and writing
            // back restores every byte that is left unchanged.
            string pdf = System.IO.File.ReadAllText(P(file), Encoding.Latin1);
            Match p = Regex.Match(pdf, @"/P (-\d+)");
            // The unchecked cast keeps the 32 bits. For example, -4 becomes 4294967292 (2^32 - 4).
            string bits = "/P " + unchecked((uint)int.Parse(p.Groups[1].Value));
            pdf = pdf.Substring(0, p.Index) + bits + pdf.Substring(p.Index + p.Length);
            // This matches the 10-digit offsets of in-use xref entries and the startxref value.
            // Only offsets beyond /P move, by the change in length, and are padded back to their
            // width. For example, "/P -4" becoming "/P 4294967292" moves later offsets by 13 - 5 =
            // 8.
            pdf = Regex.Replace(pdf, @"\d{10}(?= 00000 n)|(?<=startxref\s+)\d+", m =>
                long.Parse(m.Value) > p.Index ? (long.Parse(m.Value) + bits.Length - p.Length).ToString().PadLeft(m.Length, '0') : m.Value);
            System.IO.File.WriteAllText(P(file), pdf, Encoding.Latin1);
        }

        [Theory]
        [InlineData("AES_128", false)]
        [InlineData("RC4_128", true)]
        public void EncryptedFileNeedsItsPassword(string level, bool unsignedPermissions)
        {
            // The RC4 case also gets the unsigned /P rewrite, so the steps are checked against
            // that form of the permissions value too.
            NewPdf("a.pdf", 1);
            Run($"<AMPDF ACTIVITY=\"encrypt\" SOURCE=\"{P("a.pdf")}\" OPENPASSWORD=\"{Encrypted("open")}\" ENCRYPTIONLEVEL=\"{level}\" />");
            if (unsignedPermissions)
                UnsignedPermissions("a.pdf");
            // Opening without a password fails with code SessionNotValid. A wrong password instead
            // lets the library's InvalidPasswordException through.
            ActivityException ex = Assert.Throws<ActivityException>(() => Run($"<AMPDF ACTIVITY=\"create_session\" SESSION=\"s\" PDFDOCUMENTFROM=\"existing_file\" SOURCE=\"{P("a.pdf")}\" />"));
            Assert.Equal(PDFError.SessionNotValid, ex.Code);
            Assert.Throws<Aspose.Pdf.InvalidPasswordException>(() => Run($"<AMPDF ACTIVITY=\"create_session\" SESSION=\"s\" PDFDOCUMENTFROM=\"existing_file\" SOURCE=\"{P("a.pdf")}\" PASSWORD=\"{Encrypted("wrong")}\" />"));
            // PdfPig opens the file with the right password, which also shows that the rewritten
            // offsets still parse.
            Assert.Equal(1, Pages("a.pdf", "open"));
            // After decrypt, the file opens without any password.
            Run($"<AMPDF ACTIVITY=\"decrypt\" SOURCE=\"{P("a.pdf")}\" PASSWORD=\"{Encrypted("open")}\" />");
            Assert.Equal(1, Pages("a.pdf"));
        }

        [Fact]
        public void ChangedEncryptedFileStillNeedsItsPassword()
        {
            NewPdf("a.pdf", 1);
            NewPdf("b.pdf", 1);
            Run($"<AMPDF ACTIVITY=\"encrypt\" SOURCE=\"{P("a.pdf")}\" OPENPASSWORD=\"{Encrypted("open")}\" ENCRYPTIONLEVEL=\"AES_128\" />");
            // The encrypted file is opened with its password, merged, and saved still encrypted.
            // It has 2 pages, and opening it with no password fails.
            Run($"<AMPDF ACTIVITY=\"merge\" SOURCE=\"{P("a.pdf")}\" PASSWORD=\"{Encrypted("open")}\" MERGE=\"{P("b.pdf")}\" />");
            Assert.ThrowsAny<Exception>(() => Pages("a.pdf"));
            Assert.Equal(2, Pages("a.pdf", "open"));
        }

        [Fact]
        public void AttachmentAddedInASessionIsListedAndExtracted()
        {
            NewPdf("a.pdf", 1);
            System.IO.File.WriteAllText(P("note.txt"), "attached");
            Directory.CreateDirectory(P("out"));
            Run($"<AMPDF ACTIVITY=\"create_session\" SESSION=\"s\" PDFDOCUMENTFROM=\"existing_file\" SOURCE=\"{P("a.pdf")}\" />");
            Run($"<AMPDF ACTIVITY=\"add_attachment\" SESSION=\"s\" FILE=\"{P("note.txt")}\" />");
            Run("<AMPDF ACTIVITY=\"get_attachment_info\" SESSION=\"s\" RESULTDATASET=\"files\" />");
            Assert.Equal("note.txt", Runtime.Datasets["files"].Rows.Single()[0]);
            // The attachment is extracted from the session before anything is saved.
            Run($"<AMPDF ACTIVITY=\"extract_attachment\" SESSION=\"s\" DESTINATIONFOLDER=\"{P("out")}\" />");
            Assert.Equal("attached", System.IO.File.ReadAllText(P("out/note.txt")));
            // do_not_save leaves a.pdf as it was before the session.
            Run("<AMPDF ACTIVITY=\"end_session\" SESSION=\"s\" SAVETYPE=\"do_not_save\" />");
        }

        [Fact]
        public void AttachmentsAreAddedListedExtractedAndDeleted()
        {
            NewPdf("a.pdf", 1);
            System.IO.File.WriteAllText(P("note.txt"), "attached");
            Run($"<AMPDF ACTIVITY=\"add_attachment\" SOURCE=\"{P("a.pdf")}\" FILE=\"{P("note.txt")}\" DESCRIPTION=\"a note\" />");
            Run($"<AMPDF ACTIVITY=\"get_attachment_info\" SOURCE=\"{P("a.pdf")}\" RESULTDATASET=\"files\" />");
            Assert.Equal("note.txt", Runtime.Datasets["files"].Rows.Single()[0]);
            Directory.CreateDirectory(P("out"));
            Run($"<AMPDF ACTIVITY=\"extract_attachment\" SOURCE=\"{P("a.pdf")}\" DESTINATIONFOLDER=\"{P("out")}\" />");
            Assert.Equal("attached", System.IO.File.ReadAllText(P("out/note.txt")));
            // With no FILE given, delete_attachment removes every attachment.
            Run($"<AMPDF ACTIVITY=\"delete_attachment\" SOURCE=\"{P("a.pdf")}\" />");
            Run($"<AMPDF ACTIVITY=\"get_attachment_info\" SOURCE=\"{P("a.pdf")}\" RESULTDATASET=\"files\" />");
            Assert.Empty(Runtime.Datasets["files"].Rows);
        }

        /// <summary>Puts on the first page a file attachment annotation for each name.</summary>
        private void AttachOnPage(string file, params string[] names)
        {
            // The document is opened in Modify mode so it can be saved back over the same path.
            PdfSharp.Pdf.PdfDocument doc = PdfReader.Open(P(file), PdfDocumentOpenMode.Modify);
            PdfArray annots = new PdfArray(doc);
            foreach (string name in names)
            {
                PdfDictionary spec = new PdfDictionary(doc);
                spec.Elements["/Type"] = new PdfName("/Filespec");
                // The file specification carries only a name, with no embedded file stream.
                spec.Elements["/F"] = new PdfString(name);
                PdfDictionary annot = new PdfDictionary(doc);
                annot.Elements["/Type"] = new PdfName("/Annot");
                annot.Elements["/Subtype"] = new PdfName("/FileAttachment");
                annot.Elements["/Rect"] = new PdfArray(doc, new PdfReal(50), new PdfReal(50), new PdfReal(70), new PdfReal(70));
                annot.Elements["/FS"] = spec;
                doc.Internals.AddObject(annot);
                annots.Elements.Add(annot.Reference);
            }
            // This replaces any /Annots array the first page already had.
            doc.Pages[0].Elements["/Annots"] = annots;
            doc.Save(P(file));
        }

        [Fact]
        public void AttachmentsAreDeletedByNameAndAll()
        {
            NewPdf("a.pdf", 1);
            System.IO.File.WriteAllText(P("one.txt"), "1");
            System.IO.File.WriteAllText(P("two.txt"), "2");
            // FILE takes a comma-separated list, so both files are attached in one step.
            Run($"<AMPDF ACTIVITY=\"add_attachment\" SOURCE=\"{P("a.pdf")}\" FILE=\"{P("one.txt")},{P("two.txt")}\" />");
            AttachOnPage("a.pdf", "three.txt", "four.txt");
            // One name is an attachment added by the step and the other is a page annotation, so
            // deleting by name reaches both kinds.
            Run($"<AMPDF ACTIVITY=\"delete_attachment\" SOURCE=\"{P("a.pdf")}\" FILE=\"one.txt,three.txt\" />");
            Run($"<AMPDF ACTIVITY=\"get_attachment_info\" SOURCE=\"{P("a.pdf")}\" RESULTDATASET=\"files\" />");
            // The remaining attachments are expected in this exact order: two.txt, added by the
            // step, before four.txt, the page annotation.
            Assert.Equal(new[] { "two.txt", "four.txt" }, Runtime.Datasets["files"].Rows.Select(r => (string)r[0]));
            // With no FILE given, the delete removes both kinds of attachment.
            Run($"<AMPDF ACTIVITY=\"delete_attachment\" SOURCE=\"{P("a.pdf")}\" />");
            Run($"<AMPDF ACTIVITY=\"get_attachment_info\" SOURCE=\"{P("a.pdf")}\" RESULTDATASET=\"files\" />");
            Assert.Empty(Runtime.Datasets["files"].Rows);
        }

        [Fact]
        public void InfoGivesThePageCount()
        {
            NewPdf("a.pdf", 2);
            Run($"<AMPDF ACTIVITY=\"get_info\" SOURCE=\"{P("a.pdf")}\" RESULTDATASET=\"info\" />");
            // The info row must contain "2" in some column. Which column holds the page count is
            // not checked.
            Assert.Contains("2", Runtime.Datasets["info"].Rows.Single().Select(v => Convert.ToString(v)));
        }

        [Fact]
        public void SessionUsedBeforeItIsMadeAndPageOutOfRangeRaise()
        {
            // A session that was never created raises SessionNotFoundException, before any file is
            // involved.
            Assert.Throws<SessionNotFoundException>(() => Run("<AMPDF ACTIVITY=\"delete\" SESSION=\"none\" PAGE=\"1\" />"));
            NewPdf("a.pdf", 1);
            // Asking for page 5 of a one-page file must raise, of any exception type.
            Assert.ThrowsAny<Exception>(() => Run($"<AMPDF ACTIVITY=\"extract\" SOURCE=\"{P("a.pdf")}\" EXTRACT=\"page\" PAGE=\"5\" DESTINATIONFILE=\"{P("p.pdf")}\" />"));
        }
    }
}

/*
 * Each test builds a step as an AML string, runs it through the inherited Run, and checks the
 * result with PdfPig or with the runtime's Variables and Datasets. The constructor first writes a
 * one-page text PDF into the test's own folder, and most tests change that file in place. Two
 * helpers prepare input without going through the steps. AddTextField puts a text form field into
 * the file with PdfSharp, and MakeCertificate writes a self-signed PFX protected by "pw". Within a
 * test the steps run in order on the same file, so each assertion depends on what the earlier
 * steps wrote.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using BelveNex.Plugins;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Utility;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace BelveNex.Plugins.File.Tests
{
    /// <summary>Create, form field, signature and annotation steps run through PdfRuntime on files the tests made.</summary>
    public class PdfFormsTests : TaskFolder
    {
        /// <summary>
        /// xUnit makes a new instance for each test, and TaskFolder gives each instance a new
        /// temporary folder, so each test starts from its own freshly created file.
        /// </summary>
        private readonly string _pdf;

        public PdfFormsTests()
        {
            _pdf = P("a.pdf");
            // The file holds the single line "Order form" and has no form, signature or annotation
            // until a test adds one.
            Run($"<AMPDF ACTIVITY=\"create\" CONVERTFROM=\"text\" TEXT=\"Order form\" DESTINATION=\"{_pdf}\" />");
        }

        private string Text(string file)
        {
            // All words of all pages are joined with single spaces, so line breaks and page breaks
            // both become one space. The expected strings in the tests are written that way.
            using (UglyToad.PdfPig.PdfDocument pdf = UglyToad.PdfPig.PdfDocument.Open(file))
                return string.Join(" ", pdf.GetPages().SelectMany(p => p.GetWords()).Select(w => w.Text));
        }

        /// <summary>Adds a text field "name" with the value "Ann" to the first page.</summary>
        private void AddTextField()
        {
            // Modify mode lets the document be saved back over the same path once the field is
            // added.
            PdfSharp.Pdf.PdfDocument doc = PdfReader.Open(_pdf, PdfDocumentOpenMode.Modify);
            PdfDictionary field = new PdfDictionary(doc);
            field.Elements["/T"] = new PdfString("name");
            field.Elements["/FT"] = new PdfName("/Tx");
            field.Elements["/V"] = new PdfString("Ann");
            // The field dictionary also serves as its own widget annotation, so the same object
            // can be listed both in the page's /Annots and in the form's /Fields.
            field.Elements["/Type"] = new PdfName("/Annot");
            field.Elements["/Subtype"] = new PdfName("/Widget");
            // The rectangle runs from (100,500) to (300,520), which makes a box 200 points wide
            // and 20 high.
            field.Elements["/Rect"] = new PdfArray(doc, new PdfReal(100), new PdfReal(500), new PdfReal(300), new PdfReal(520));
            // The default appearance asks for Helvetica at 12 points in black (gray level 0).
            field.Elements["/DA"] = new PdfString("/Helv 12 Tf 0 g");
            // Registering the dictionary as an indirect object gives it the reference that the two
            // arrays below point to.
            doc.Internals.AddObject(field);
            // This replaces any /Annots array the first page already had.
            doc.Pages[0].Elements["/Annots"] = new PdfArray(doc, field.Reference);
            PdfDictionary form = new PdfDictionary(doc);
            form.Elements["/Fields"] = new PdfArray(doc, field.Reference);
            doc.Internals.AddObject(form);
            // The catalog's /AcroForm entry points to the form dictionary, and its /Fields list is
            // what makes the widget a form field in PDF terms.
            doc.Internals.Catalog.Elements["/AcroForm"] = form.Reference;
            doc.Save(_pdf);
        }

        private string MakeCertificate()
        {
            // The helper makes a 2048-bit RSA key pair that is used only to self-sign one
            // certificate.
            using (RSA rsa = RSA.Create(2048))
            {
                CertificateRequest request = new CertificateRequest("CN=Test Signer", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                // Validity starts one day in the past, so the certificate is already valid when
                // the sign step runs.
                using (X509Certificate2 certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1)))
                    System.IO.File.WriteAllBytes(P("me.pfx"), certificate.Export(X509ContentType.Pfx, "pw"));
            }
            // The PFX password is "pw", the same one the sign tests pass through Encrypted("pw").
            // Passing any other password is expected to fail.
            return P("me.pfx");
        }

        [Fact]
        public void CreateLaysLongTextOverPages()
        {
            // This builds 1200 words, "word1" to "word1200", which the test expects to need more
            // than one page.
            string words = string.Join(" ", Enumerable.Range(1, 1200).Select(n => "word" + n));
            Run($"<AMPDF ACTIVITY=\"create\" CONVERTFROM=\"text\" TEXT=\"{words}\" DESTINATION=\"{P("long.pdf")}\" LANDSCAPE=\"YES\" />");
            using (UglyToad.PdfPig.PdfDocument pdf = UglyToad.PdfPig.PdfDocument.Open(P("long.pdf")))
            {
                Assert.True(pdf.NumberOfPages > 1);
                // PdfPig numbers pages from 1. A width greater than the height shows that
                // LANDSCAPE was applied.
                Assert.True(pdf.GetPage(1).Width > pdf.GetPage(1).Height);
            }
            // The text read back must equal the input exactly, so no word may be lost, split or
            // reordered at the page breaks.
            Assert.Equal(words, Text(P("long.pdf")));
        }

        [Fact]
        public void CreateFromHtmlKeepsTheTextWithoutMarkup()
        {
            // The HTML has a heading, a paragraph and the entity &amp; to check that tags are
            // dropped and entities are decoded.
            System.IO.File.WriteAllText(P("page.html"), "<html><body><h1>Price list</h1><p>Tea &amp; coffee</p></body></html>");
            Run($"<AMPDF ACTIVITY=\"create\" CONVERTFROM=\"html_file\" SOURCE=\"{P("page.html")}\" DESTINATION=\"{P("html.pdf")}\" />");
            // The heading and the paragraph come back joined by one space because Text joins words
            // that way.
            Assert.Equal("Price list Tea & coffee", Text(P("html.pdf")));
            // The same .html file read as text_file is asserted to give the same text, so its tags
            // are not printed there either.
            Run($"<AMPDF ACTIVITY=\"create\" CONVERTFROM=\"text_file\" SOURCE=\"{P("page.html")}\" DESTINATION=\"{P("file.pdf")}\" />");
            Assert.Equal("Price list Tea & coffee", Text(P("file.pdf")));
        }

        [Fact]
        public void CreateFromHtmlFileByABareNameFindsItInTheCurrentFolder()
        {
            // The name has a GUID in "N" form (32 hex digits) so it cannot clash with another
            // file. The file is written to the process's current folder, not the test folder.
            string name = "page" + Guid.NewGuid().ToString("N") + ".html";
            System.IO.File.WriteAllText(name, "<p>Opening hours</p>");
            try
            {
                Run($"<AMPDF ACTIVITY=\"create\" CONVERTFROM=\"html_file\" SOURCE=\"{name}\" DESTINATION=\"{P("bare.pdf")}\" />");
            }
            finally
            {
                // The delete runs in finally, so the file does not stay behind in the current
                // folder even when Run throws.
                System.IO.File.Delete(name);
            }
            Assert.Equal("Opening hours", Text(P("bare.pdf")));
        }

        [Fact]
        public void CreateFromATextFileOfAnotherTypeKeepsItsLines()
        {
            // The file has a .log extension and \n line ends, including a trailing newline.
            System.IO.File.WriteAllText(P("letter.log"), "Dear Ann\nSee you soon\n");
            Run($"<AMPDF ACTIVITY=\"create\" CONVERTFROM=\"text_file\" SOURCE=\"{P("letter.log")}\" DESTINATION=\"{P("log.pdf")}\" />");
            // The two lines come back as one space-joined string, and the trailing newline adds no
            // word.
            Assert.Equal("Dear Ann See you soon", Text(P("log.pdf")));
        }

        [Fact]
        public void UtilityListsFieldsAndAttachments()
        {
            AddTextField();
            // The PDF is attached to itself, so the attachment is listed under its file name,
            // "a.pdf".
            Run($"<AMPDF ACTIVITY=\"add_attachment\" SOURCE=\"{_pdf}\" FILE=\"{_pdf}\" />");
            PdfUtility utility = new PdfUtility();
            // The field is reported by its /T name.
            Assert.Equal(new[] { "name" }, utility.ListAllFields(_pdf));
            Assert.Equal(new[] { "a.pdf" }, utility.ListAllAttachments(_pdf));
        }

        [Fact]
        public void FieldIsReadFilledAndFlattened()
        {
            AddTextField();
            // get_value stores the field's value in the runtime variable v.
            Run($"<AMPDF ACTIVITY=\"get_value\" SOURCE=\"{_pdf}\" FIELDNAME=\"name\" RESULTVARIABLE=\"v\" />");
            Assert.Equal("Ann", Runtime.Variables["v"]);
            Run($"<AMPDF ACTIVITY=\"set\" SOURCE=\"{_pdf}\" FIELDNAMES=\"name\" FIELDVALUES=\"Bob\" />");
            Run($"<AMPDF ACTIVITY=\"get\" SOURCE=\"{_pdf}\" RESULTDATASET=\"fields\" />");
            // The row starts with the field name and its value. Take(2) ignores any further
            // columns.
            Assert.Equal(new object[] { "name", "Bob" }, Runtime.Datasets["fields"].Rows.Single().Take(2));
            // After disable, get returns no rows, yet "Bob" can still be read from the page text.
            // The field is gone from the form, but its value is left printed on the page.
            Run($"<AMPDF ACTIVITY=\"disable\" SOURCE=\"{_pdf}\" FIELDNAME=\"name\" />");
            Run($"<AMPDF ACTIVITY=\"get\" SOURCE=\"{_pdf}\" RESULTDATASET=\"fields\" />");
            Assert.Empty(Runtime.Datasets["fields"].Rows);
            Assert.Contains("Bob", Text(_pdf));
        }

        [Fact]
        public void UnknownFieldGivesNoValue()
        {
            AddTextField();
            // Assert.All also passes when there are no rows at all, so this only fails if a row
            // for the unknown name carries a value.
            Run($"<AMPDF ACTIVITY=\"get\" SOURCE=\"{_pdf}\" FIELDNAME=\"missing\" RESULTDATASET=\"fields\" />");
            Assert.All(Runtime.Datasets["fields"].Rows, row => Assert.True(string.IsNullOrEmpty(Convert.ToString(row[1]))));
        }

        [Fact]
        public void SignatureIsListedVerifiedAndCleared()
        {
            string pfx = MakeCertificate();
            // The certificate password is given the way AML keeps it, through Encrypted. REASON
            // and VISIBLE are checked only through the reason read back below.
            Run($"<AMPDF ACTIVITY=\"sign\" SOURCE=\"{_pdf}\" CERTIFICATE=\"{pfx}\" CERTIFICATEPASSWORD=\"{Encrypted("pw")}\" REASON=\"approved\" VISIBLE=\"YES\" />");
            Run($"<AMPDF ACTIVITY=\"get_signature\" SOURCE=\"{_pdf}\" RESULTDATASET=\"signs\" />");
            object[] row = Runtime.Datasets["signs"].Rows.Single();
            // Column 3 of the signature row holds the reason, and column 1 holds the signature
            // name used by verify_signature.
            Assert.Equal("approved", row[3]);
            string name = (string)row[1];
            Run($"<AMPDF ACTIVITY=\"verify_signature\" SOURCE=\"{_pdf}\" SAVETYPE=\"do_not_save\" SIGNATURENAME=\"{name}\" RESULTDATASET=\"check\" />");
            // Column 2 of the verify row is the result, compared exactly as "YES".
            Assert.Equal("YES", Convert.ToString(Runtime.Datasets["check"].Rows.Single()[2]));

            byte[] bytes = System.IO.File.ReadAllBytes(_pdf);
            // Latin1 maps each byte to one char, so the string index is also the byte offset in
            // the file. Changing 'M' to 'm' alters one byte of the signed data and leaves the file
            // length the same.
            int at = System.Text.Encoding.Latin1.GetString(bytes).IndexOf("/MediaBox");
            bytes[at + 1] = (byte)'m';
            System.IO.File.WriteAllBytes(P("changed.pdf"), bytes);
            Run($"<AMPDF ACTIVITY=\"verify_signature\" SOURCE=\"{P("changed.pdf")}\" SAVETYPE=\"do_not_save\" SIGNATURENAME=\"{name}\" RESULTDATASET=\"check\" />");
            // A broken signature is reported as "No", with a different case from "YES", and the
            // comparison is exact.
            Assert.Equal("No", Convert.ToString(Runtime.Datasets["check"].Rows.Single()[2]));

            // clear removes the signature, so get_signature then returns no rows.
            Run($"<AMPDF ACTIVITY=\"clear\" SOURCE=\"{_pdf}\" />");
            Run($"<AMPDF ACTIVITY=\"get_signature\" SOURCE=\"{_pdf}\" RESULTDATASET=\"signs\" />");
            Assert.Empty(Runtime.Datasets["signs"].Rows);
        }

        [Fact]
        public void VerifyThatSavesKeepsTheSignatureValid()
        {
            string pfx = MakeCertificate();
            Run($"<AMPDF ACTIVITY=\"sign\" SOURCE=\"{_pdf}\" CERTIFICATE=\"{pfx}\" CERTIFICATEPASSWORD=\"{Encrypted("pw")}\" />");
            Run($"<AMPDF ACTIVITY=\"get_signature\" SOURCE=\"{_pdf}\" RESULTDATASET=\"signs\" />");
            string name = (string)Runtime.Datasets["signs"].Rows.Single()[1];
            Run($"<AMPDF ACTIVITY=\"verify_signature\" SOURCE=\"{_pdf}\" SIGNATURENAME=\"{name}\" RESULTDATASET=\"check\" />");
            // Neither verify passes SAVETYPE="do_not_save", so the second check reads the file as
            // the first one left it and must still report YES.
            Run($"<AMPDF ACTIVITY=\"verify_signature\" SOURCE=\"{_pdf}\" SIGNATURENAME=\"{name}\" RESULTDATASET=\"check\" />");
            Assert.Equal("YES", Convert.ToString(Runtime.Datasets["check"].Rows.Single()[2]));
        }

        [Fact]
        public void WrongCertificatePasswordRaises()
        {
            string pfx = MakeCertificate();
            // A wrong password must fail with a CryptographicException or a type derived from it
            // when the PFX is loaded.
            Assert.ThrowsAny<CryptographicException>(() => Run($"<AMPDF ACTIVITY=\"sign\" SOURCE=\"{_pdf}\" CERTIFICATE=\"{pfx}\" CERTIFICATEPASSWORD=\"{Encrypted("wrong")}\" />"));
        }

        [Fact]
        public void AnnotationsAreListedAndDeletedByType()
        {
            // The two annotations sit at different heights on page 1 and differ in both type and
            // content.
            Run($"<AMPDF ACTIVITY=\"add_annotation\" SOURCE=\"{_pdf}\" ANNOTATIONTYPE=\"Text\" TITLE=\"note\" CONTENT=\"check this\" PAGE=\"1\" X=\"50\" Y=\"50\" />");
            Run($"<AMPDF ACTIVITY=\"add_annotation\" SOURCE=\"{_pdf}\" ANNOTATIONTYPE=\"FreeText\" TITLE=\"box\" CONTENT=\"free text\" PAGE=\"1\" X=\"50\" Y=\"200\" />");
            Run($"<AMPDF ACTIVITY=\"list_annotations\" SOURCE=\"{_pdf}\" RESULTDATASET=\"notes\" />");
            // Column 1 holds the content. The values are sorted because the list order is not part
            // of the check.
            Assert.Equal(new[] { "check this", "free text" }, Runtime.Datasets["notes"].Rows.Select(r => Convert.ToString(r[1])).OrderBy(c => c));
            // Deleting by type alone removes only the Text annotation and leaves the FreeText one.
            Run($"<AMPDF ACTIVITY=\"delete_annotation\" SOURCE=\"{_pdf}\" ANNOTATIONTYPE=\"Text\" />");
            Run($"<AMPDF ACTIVITY=\"list_annotations\" SOURCE=\"{_pdf}\" RESULTDATASET=\"notes\" />");
            Assert.Equal("free text", Convert.ToString(Runtime.Datasets["notes"].Rows.Single()[1]));
        }

        [Fact]
        public void FreeTextAnnotationIsDeletedByItsTitle()
        {
            Run($"<AMPDF ACTIVITY=\"add_annotation\" SOURCE=\"{_pdf}\" ANNOTATIONTYPE=\"FreeText\" TITLE=\"memo\" CONTENT=\"first\" PAGE=\"1\" X=\"50\" Y=\"50\" />");
            Run($"<AMPDF ACTIVITY=\"add_annotation\" SOURCE=\"{_pdf}\" ANNOTATIONTYPE=\"FreeText\" TITLE=\"other\" CONTENT=\"second\" PAGE=\"1\" X=\"50\" Y=\"200\" />");
            // ANNOTATIONTITLE narrows the delete to the FreeText annotation titled "memo". Column
            // 0 of the list holds the title.
            Run($"<AMPDF ACTIVITY=\"delete_annotation\" SOURCE=\"{_pdf}\" ANNOTATIONTYPE=\"FreeText\" ANNOTATIONTITLE=\"memo\" />");
            Run($"<AMPDF ACTIVITY=\"list_annotations\" SOURCE=\"{_pdf}\" RESULTDATASET=\"notes\" />");
            Assert.Equal("other", Convert.ToString(Runtime.Datasets["notes"].Rows.Single()[0]));
        }
    }
}

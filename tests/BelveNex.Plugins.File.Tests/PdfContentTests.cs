/*
 * Runs PDF steps on a two-page document and reads the results back from Runtime variables and
 * datasets, from written files, or from the words PdfPig finds on each page. The constructor
 * builds a.pdf and b.pdf from text and merges b into a. Each test relies on page 1 holding the
 * invoice line and page 2 the total line. PageTexts returns one string per page, with its words
 * joined by single spaces.
 */
using System;
using System.IO;
using System.Linq;
using BelveNex.Plugins;
using BelveNex.Plugins.File.Utility;
using UglyToad.PdfPig;
using Xunit;

namespace BelveNex.Plugins.File.Tests
{
    /// <summary>Text, stamps, header/footer, extract and convert steps run through PdfRuntime on a PDF the steps made.</summary>
    public class PdfContentTests : TaskFolder
    {
        /// <summary>
        /// Path of the merged document. The steps below name it as SOURCE without a DESTINATION,
        /// and later reads of this file see their changes.
        /// </summary>
        private readonly string _pdf;

        public PdfContentTests()
        {
            _pdf = P("a.pdf");
            Run($"<AMPDF ACTIVITY=\"create\" CONVERTFROM=\"text\" TEXT=\"Invoice 42 for Alice\" DESTINATION=\"{_pdf}\" />");
            Run($"<AMPDF ACTIVITY=\"create\" CONVERTFROM=\"text\" TEXT=\"Second page total 17\" DESTINATION=\"{P("b.pdf")}\" />");
            // MERGE has no DESTINATION, and the tests expect a.pdf itself to hold both pages
            // afterwards.
            Run($"<AMPDF ACTIVITY=\"merge\" SOURCE=\"{_pdf}\" MERGE=\"{P("b.pdf")}\" />");
        }

        /// <summary>
        /// Opens the file with PdfPig and returns one entry per page in page order. Each entry is
        /// that page's words joined by a space, so phrase checks such as Invoice 42 are made
        /// against this joined text.
        /// </summary>
        private string[] PageTexts(string file)
        {
            using (PdfDocument pdf = PdfDocument.Open(file))
                return pdf.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))).ToArray();
        }

        [Fact]
        public void ExtractTextGoesToTheVariableAndToAFile()
        {
            // EXTRACT=text puts the text of both pages into the variable.
            Run($"<AMPDF ACTIVITY=\"extract\" SOURCE=\"{_pdf}\" EXTRACT=\"text\" RESULTVARIABLE=\"text\" />");
            Assert.Contains("Invoice 42 for Alice", Runtime.Variables["text"]);
            Assert.Contains("Second page total 17", Runtime.Variables["text"]);
            // EXTRACT=text_file writes the same text to DESTINATIONFILE.
            Run($"<AMPDF ACTIVITY=\"extract\" SOURCE=\"{_pdf}\" EXTRACT=\"text_file\" DESTINATIONFILE=\"{P("a.txt")}\" />");
            Assert.Contains("Invoice 42", System.IO.File.ReadAllText(P("a.txt")));
        }

        [Fact]
        public void SearchFindsPlainAndRegularTextOnTheChosenPages()
        {
            // A plain search for total finds one hit, on page 2. Column 1 holds the page number as
            // the string 2.
            Run($"<AMPDF ACTIVITY=\"search\" SOURCE=\"{_pdf}\" FIND=\"total\" RESULTDATASET=\"plain\" />");
            Assert.Equal("2", Runtime.Datasets["plain"].Rows.Single()[1]);
            // The regex [0-9]+ must give rows in page order with the match in column 0: 42, then
            // 17. With PAGE=2 only 17 remains.
            Run($"<AMPDF ACTIVITY=\"search\" SOURCE=\"{_pdf}\" FIND=\"[0-9]+\" REGEX=\"YES\" RESULTDATASET=\"regex\" />");
            Assert.Equal(new[] { "42", "17" }, Runtime.Datasets["regex"].Rows.Select(r => (string)r[0]));
            Run($"<AMPDF ACTIVITY=\"search\" SOURCE=\"{_pdf}\" FIND=\"[0-9]+\" REGEX=\"YES\" PAGE=\"2\" RESULTDATASET=\"page\" />");
            Assert.Equal("17", Runtime.Datasets["page"].Rows.Single()[0]);
            // A search with no hit still creates the dataset, with no rows.
            Run($"<AMPDF ACTIVITY=\"search\" SOURCE=\"{_pdf}\" FIND=\"Bob\" RESULTDATASET=\"none\" />");
            Assert.Empty(Runtime.Datasets["none"].Rows);
        }

        [Fact]
        public void ReplacedTextShowsAndTheOldIsCovered()
        {
            // Without REPLACE the step fails, and the exception names the REPLACE attribute.
            Assert.Equal("REPLACE", Assert.Throws<MissingRequiredParameterException>(() => Run($"<AMPDF ACTIVITY=\"replace\" SOURCE=\"{_pdf}\" TEXT=\"Alice\" />")).Parameter);
            // Three replacements: Alice becomes Carol everywhere, Invoice becomes Bill on page 1
            // only, and total becomes sum on all pages. An OCCURRENCES of 3 with one occurrence
            // per page still succeeds.
            Run($"<AMPDF ACTIVITY=\"replace\" SOURCE=\"{_pdf}\" TEXT=\"Alice\" REPLACE=\"Carol\" />");
            Run($"<AMPDF ACTIVITY=\"replace\" SOURCE=\"{_pdf}\" TEXT=\"Invoice\" REPLACE=\"Bill\" PAGE=\"1\" OCCURRENCES=\"3\" />");
            Run($"<AMPDF ACTIVITY=\"replace\" SOURCE=\"{_pdf}\" TEXT=\"total\" REPLACE=\"sum\" OCCURRENCES=\"3\" />");
            Run($"<AMPDF ACTIVITY=\"extract\" SOURCE=\"{_pdf}\" EXTRACT=\"text\" RESULTVARIABLE=\"text\" />");
            Assert.Contains("Carol", Runtime.Variables["text"]);
            Assert.Contains("Bill 42", Runtime.Variables["text"]);
            Assert.Contains("page sum 17", Runtime.Variables["text"]);
            // Alice must be gone from the extracted text, so the old words may not stay readable
            // under the new ones.
            Assert.DoesNotContain("Alice", Runtime.Variables["text"]);
        }

        [Fact]
        public void TextStampGoesOnTheChosenPageOnly()
        {
            // Stamps APPROVED on page 2 only, so page 1's words must not contain it.
            Run($"<AMPDF ACTIVITY=\"stamp\" SOURCE=\"{_pdf}\" STAMP=\"text\" TEXT=\"APPROVED\" PAGE=\"2\" X=\"100\" Y=\"100\" ANGLE=\"0\" />");
            string[] pages = PageTexts(_pdf);
            Assert.DoesNotContain("APPROVED", pages[0]);
            Assert.Contains("APPROVED", pages[1]);
            Run($"<AMPDF ACTIVITY=\"stamp\" SOURCE=\"{_pdf}\" STAMP=\"text\" TEXT=\"PAID\" PAGE=\"2\" X=\"100\" Y=\"300\" ANGLE=\"0\" />");
            // After a second stamp, deleting annotations of type Watermark must remove both
            // stamped texts from page 2.
            Run($"<AMPDF ACTIVITY=\"delete_annotation\" SOURCE=\"{_pdf}\" ANNOTATIONTYPE=\"Watermark\" />");
            Assert.DoesNotContain("APPROVED", PageTexts(_pdf)[1]);
            Assert.DoesNotContain("PAID", PageTexts(_pdf)[1]);
        }

        [Fact]
        public void HeaderIsOnEveryPage()
        {
            // Assert.All fails on the first page without ACME Ltd, so both pages must carry the
            // header.
            Run($"<AMPDF ACTIVITY=\"header_footer\" SOURCE=\"{_pdf}\" HEADERFOOTER=\"header\" TEXT=\"ACME Ltd\" ALIGNMENT=\"center\" />");
            Assert.All(PageTexts(_pdf), page => Assert.Contains("ACME Ltd", page));
        }

        [Fact]
        public void ImagesAreExtractedAndPagesBecomeATiff()
        {
            Directory.CreateDirectory(P("img"));
            // A blank 40 by 20 PNG made on the spot is enough as a stamp image.
            using (System.Drawing.Bitmap logo = new System.Drawing.Bitmap(40, 20))
                logo.Save(P("logo.png"), System.Drawing.Imaging.ImageFormat.Png);
            // With no PAGE, the image stamp must reach both pages, because the extract then
            // expects one image per page.
            Run($"<AMPDF ACTIVITY=\"stamp\" SOURCE=\"{_pdf}\" STAMP=\"image\" IMAGE=\"{P("logo.png")}\" WIDTH=\"40\" HEIGHT=\"20\" ANGLE=\"0\" />");
            Run($"<AMPDF ACTIVITY=\"extract\" SOURCE=\"{_pdf}\" EXTRACT=\"image\" IMAGEFORMAT=\"png\" DESTINATIONFILE=\"{P("img")}\" />");
            // Extracted images are named from the source file name, the page number and the image
            // index, for example a_Page 2_Image 1.png.
            Assert.Equal(new[] { "a_Page 1_Image 1.png", "a_Page 2_Image 1.png" }, Directory.GetFiles(P("img")).Select(Path.GetFileName).OrderBy(f => f));
            // multipage_tiff writes one frame per page: two for the whole document, and one when
            // PAGE=2 limits it.
            Run($"<AMPDF ACTIVITY=\"extract\" SOURCE=\"{_pdf}\" EXTRACT=\"multipage_tiff\" DESTINATIONFILE=\"{P("all.tiff")}\" />");
            using (System.Drawing.Image tiff = System.Drawing.Image.FromFile(P("all.tiff")))
                Assert.Equal(2, tiff.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page));
            Run($"<AMPDF ACTIVITY=\"extract\" SOURCE=\"{_pdf}\" EXTRACT=\"multipage_tiff\" PAGE=\"2\" DESTINATIONFILE=\"{P("two.tiff")}\" />");
            using (System.Drawing.Image tiff = System.Drawing.Image.FromFile(P("two.tiff")))
                Assert.Equal(1, tiff.GetFrameCount(System.Drawing.Imaging.FrameDimension.Page));
        }

        [Fact]
        public void ConvertSavesTheTextAsHtml()
        {
            // SAVETYPE=save_as with an .html DESTINATION must write a file that contains the PDF's
            // text.
            Run($"<AMPDF ACTIVITY=\"convert\" SOURCE=\"{_pdf}\" SAVETYPE=\"save_as\" DESTINATION=\"{P("a.html")}\" />");
            Assert.Contains("Invoice 42", System.IO.File.ReadAllText(P("a.html")));
        }
    }
}

// Stand-in for Aspose.Pdf (not served): the stamp facade; a text, image or PDF-page stamp drawn with PDFsharp on the chosen pages.
using System;
using System.Linq;
using PdfSharp.Drawing;
using Aspose.Pdf.Text;
using PdfImage = PdfSharp.Drawing.XImage;

namespace Aspose.Pdf.Facades
{
    /// <summary>
    /// AddStamp draws each Stamp at once on the chosen pages through StampPainter, recorded as a
    /// watermark artifact and drawn under the page content when IsBackground is set. The stamp is
    /// sized by ImageWidth and ImageHeight, or else by the text's measured size or the image's
    /// natural size.
    /// </summary>
    public enum FontStyle { Courier, Helvetica, TimesRoman, Symbol, ZapfDingbats }
    public enum EncodingType { Identity_h, Identity_v, Cp1250, Cp1252, Cp1257, Winansi, Macroman }

    public sealed class FormattedText
    {
        internal readonly string Text, FontName;
        internal readonly System.Drawing.Color TextColor, BackColor;
        internal readonly float FontSize;

        /// <summary>
        /// This stub ignores the encoding and embedded arguments, unlike the library, where they
        /// set the text encoding and whether the font is embedded. TimesRoman is looked up as Times
        /// New Roman, and the other styles by their enum names.
        /// </summary>
        public FormattedText(string text, System.Drawing.Color textColor, System.Drawing.Color backColor, FontStyle fontStyle, EncodingType encoding, bool embedded, float fontSize)
            : this(text, textColor, backColor, fontStyle == FontStyle.TimesRoman ? "Times New Roman" : fontStyle.ToString(), encoding, embedded, fontSize) { }

        public FormattedText(string text, System.Drawing.Color textColor, System.Drawing.Color backColor, string fontName, EncodingType encoding, bool embedded, float fontSize)
        {
            Text = text; TextColor = textColor; BackColor = backColor; FontName = fontName; FontSize = fontSize;
        }
    }

    /// <summary>One stamp: its content (logo text, image file or a page of a PDF), origin (PDF points from the bottom-left), size, rotation and pages.</summary>
    public sealed class Stamp
    {
        internal FormattedText Logo;
        internal string ImageFile, PdfFile;
        internal int PdfPage;
        internal float ImageWidth, ImageHeight, OriginX, OriginY;

        public Stamp() { }
        public void BindLogo(FormattedText formattedText) { Logo = formattedText; }
        public void BindImage(string imageFile) { ImageFile = imageFile; }
        public void BindPdf(string pdfFile, int pageNumber) { PdfFile = pdfFile; PdfPage = pageNumber; }
        public void SetImageSize(float width, float height) { ImageWidth = width; ImageHeight = height; }
        public void SetOrigin(float originX, float originY) { OriginX = originX; OriginY = originY; }
        public float Rotation { get; set; }
        public bool IsBackground { get; set; }
        public int[] Pages { get; set; }         // page numbers; null for all pages
    }

    public sealed class PdfFileStamp : IDisposable
    {
        private readonly Aspose.Pdf.Document document;
        public PdfFileStamp(Aspose.Pdf.Document document) { this.document = document; }

        public void AddStamp(Stamp stamp)
        {
            foreach (Aspose.Pdf.Page page in document.Pages.Where(p => stamp.Pages == null || stamp.Pages.Contains(p.Number)).ToList())
                Aspose.Pdf.StampPainter.Draw(page, stamp.IsBackground, Aspose.Pdf.Artifact.ArtifactSubtype.Watermark, stamp.Logo?.Text, stamp.Logo == null, (gfx, pageWidth, pageHeight) => Draw(gfx, pageHeight, stamp));
        }

        private static void Draw(XGraphics gfx, double pageHeight, Stamp stamp)
        {
            XFont font = null;
            PdfImage image = null;
            XSize natural;
            if (stamp.Logo != null)
            {
                font = FontFacts.XFont(FontRepository.FindFont(stamp.Logo.FontName), stamp.Logo.FontSize);
                natural = gfx.MeasureString(stamp.Logo.Text ?? "", font);
            }
            else
            {
                if (stamp.PdfFile != null)
                {
                    XPdfForm form = XPdfForm.FromFile(stamp.PdfFile);
                    form.PageNumber = Math.Max(1, stamp.PdfPage);
                    image = form;
                }
                else
                    image = PdfImage.FromFile(stamp.ImageFile);
                natural = new XSize(image.PointWidth, image.PointHeight);
            }
            double w = stamp.ImageWidth > 0 ? stamp.ImageWidth : natural.Width, h = stamp.ImageHeight > 0 ? stamp.ImageHeight : natural.Height;
            double x = stamp.OriginX, y = pageHeight - stamp.OriginY - h;
            if (stamp.Rotation != 0)
                gfx.RotateAtTransform(-stamp.Rotation, new XPoint(x + w / 2, y + h / 2));
            if (image != null)
            {
                gfx.DrawImage(image, x, y, w, h);
                return;
            }
            if (stamp.Logo.BackColor.A != 0)
                gfx.DrawRectangle(FontFacts.Brush(stamp.Logo.BackColor, stamp.Logo.BackColor), x, y, w, h);
            gfx.DrawString(stamp.Logo.Text ?? "", font, FontFacts.Brush(stamp.Logo.TextColor, System.Drawing.Color.Black), x, y, XStringFormats.TopLeft);
        }

        public void Dispose() { }
    }
}

// Stand-in for Aspose.Pdf (not served): text and image stamps drawn with PDFsharp; the stamps drawn are the page's artifacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using Aspose.Pdf.Text;
using PdfImage = PdfSharp.Drawing.XImage;

namespace Aspose.Pdf
{
    /// <summary>
    /// Page.AddStamp reaches Apply through a hook set when the module loads. Apply draws the text
    /// or image with XGraphics and records the content streams it added under a private key of the
    /// page dictionary. Page.Artifacts lists only those records, so artifacts already in a loaded
    /// file, which the library finds in the page content, are not listed here.
    /// </summary>
    public abstract class Stamp
    {
        public double TopMargin { get; set; }
        public double BottomMargin { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public class TextStamp : Stamp
    {
        public TextStamp(string value) { Value = value; }
        internal string Value { get; }
        public TextState TextState { get; } = new TextState();
    }

    public class ImageStamp : Stamp
    {
        public ImageStamp(string fileName) { Bytes = System.IO.File.ReadAllBytes(fileName); }
        public ImageStamp(Stream image)
        {
            MemoryStream copy = new MemoryStream();
            if (image.CanSeek)
                image.Position = 0;
            image.CopyTo(copy);
            Bytes = copy.ToArray();
        }
        internal byte[] Bytes { get; }
    }

    /// <summary>A stamp drawn by this stand-in, as listed in the page dictionary.</summary>
    public class Artifact
    {
        public enum ArtifactSubtype { Header, Footer, Watermark, Background, Undefined }
        internal PdfDictionary Entry;
        public ArtifactSubtype Subtype => Enum.TryParse(Entry.Elements.GetName("/Subtype").TrimStart('/'), out ArtifactSubtype s) ? s : ArtifactSubtype.Undefined;
        public string Text => Entry.Elements.GetString("/Text");
        public XImage Image => Entry.Elements.GetBoolean("/Image") ? new XImage(Array.Empty<byte>(), null) : null;     // only tells that the stamp is an image
    }

    public sealed class ArtifactCollection : IEnumerable<Artifact>
    {
        private readonly Page page;
        internal ArtifactCollection() { }
        internal ArtifactCollection(Page page) { this.page = page; }

        public void Delete(Artifact artifact)
        {
            PdfPage pdfPage = page.PdfPage;
            PdfArray drawn = artifact.Entry.Elements.GetArray("/Drawn");
            PdfArray contents = pdfPage.Contents;
            for (int i = contents.Elements.Count - 1; i >= 0; i--)
                if (drawn != null && drawn.Elements.OfType<PdfReference>().Any(r => contents.Elements[i] is PdfReference c && c.Value == r.Value))
                    contents.Elements.RemoveAt(i);
            PdfArray all = pdfPage.Elements.GetArray(StampPainter.Key);
            for (int i = all.Elements.Count - 1; i >= 0; i--)
                if (all.Elements[i] == artifact.Entry || (all.Elements[i] is PdfReference r && r.Value == artifact.Entry))
                    all.Elements.RemoveAt(i);
        }

        /// <summary>As in the library, deleting while the artifacts are enumerated throws.</summary>
        public IEnumerator<Artifact> GetEnumerator()
        {
            PdfArray all = page?.PdfPage.Elements.GetArray(StampPainter.Key);
            IEnumerable<PdfDictionary> entries = all == null ? Enumerable.Empty<PdfDictionary>() : all.Elements.Select(e => (e is PdfReference r ? r.Value : e) as PdfDictionary).Where(d => d != null);
            int count = all?.Elements.Count ?? 0;
            foreach (Artifact artifact in entries.Select(d => new Artifact { Entry = d }).ToList())
            {
                yield return artifact;
                if ((all?.Elements.Count ?? 0) != count)
                    throw new InvalidOperationException("Collection was modified; enumeration operation may not execute.");
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Draws stamps on a page with XGraphics and records each one as an artifact (its content streams) in the page dictionary.</summary>
    internal static class StampPainter
    {
        internal const string Key = "/BelveNexArtifacts";

        /// <summary>Hands Page.AddStamp and Page.Artifacts (hooks in Document.cs) to this code.</summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            Page.StampOn = Apply;
            Page.ArtifactsOf = page => new ArtifactCollection(page);
        }

        /// <summary>Page.AddStamp: a header, footer or centred stamp placed by its alignments and margins.</summary>
        internal static void Apply(Page page, Stamp stamp)
        {
            TextStamp textStamp = stamp as TextStamp;
            ImageStamp imageStamp = stamp as ImageStamp;
            Artifact.ArtifactSubtype subtype = stamp.VerticalAlignment == VerticalAlignment.Top ? Artifact.ArtifactSubtype.Header
                : stamp.VerticalAlignment == VerticalAlignment.Bottom ? Artifact.ArtifactSubtype.Footer : Artifact.ArtifactSubtype.Background;
            Draw(page, false, subtype, textStamp?.Value, imageStamp != null, (gfx, pageWidth, pageHeight) =>
            {
                XFont font = textStamp != null ? FontFacts.XFont(textStamp.TextState.Font, textStamp.TextState.FontSize) : null;
                PdfImage image = imageStamp != null ? PdfImage.FromStream(new MemoryStream(imageStamp.Bytes)) : null;
                XSize natural = font != null ? gfx.MeasureString(textStamp.Value ?? "", font) : new XSize(image.PointWidth, image.PointHeight);
                double w = stamp.Width > 0 ? stamp.Width : natural.Width, h = stamp.Height > 0 ? stamp.Height : natural.Height;
                double x = stamp.HorizontalAlignment == HorizontalAlignment.Center ? (pageWidth - w) / 2 : stamp.HorizontalAlignment == HorizontalAlignment.Right ? pageWidth - w : 0;
                double y = stamp.VerticalAlignment == VerticalAlignment.Top ? stamp.TopMargin
                    : stamp.VerticalAlignment == VerticalAlignment.Bottom ? pageHeight - stamp.BottomMargin - h : (pageHeight - h) / 2;
                if (image != null)
                {
                    gfx.DrawImage(image, x, y, w, h);
                    return;
                }
                System.Drawing.Color back = textStamp.TextState.BackgroundColor?.ToRgb() ?? System.Drawing.Color.Empty;
                if (back.A != 0)
                    gfx.DrawRectangle(FontFacts.Brush(back, back), x, y, w, h);
                gfx.DrawString(textStamp.Value ?? "", font, FontFacts.Brush(textStamp.TextState.ForegroundColor), x, y, XStringFormats.TopLeft);
            });
        }

        /// <summary>Draws on the page (under its content when background) and records what was drawn as an artifact.</summary>
        internal static void Draw(Page page, bool background, Artifact.ArtifactSubtype subtype, string text, bool image, Action<XGraphics, double, double> draw)
        {
            PdfPage pdfPage = page.PdfPage;
            // The streams present before drawing are set aside so that the ones XGraphics adds can
            // be found afterwards and listed in /Drawn, which is what ArtifactCollection.Delete
            // removes from the page.
            HashSet<PdfItem> before = new HashSet<PdfItem>(Streams(pdfPage));
            using (XGraphics gfx = XGraphics.FromPdfPage(pdfPage, background ? XGraphicsPdfPageOptions.Prepend : XGraphicsPdfPageOptions.Append))
                draw(gfx, pdfPage.Width.Point, pdfPage.Height.Point);
            PdfArray drawn = new PdfArray(pdfPage.Owner);
            foreach (PdfDictionary added in Streams(pdfPage).Where(d => !before.Contains(d)))
                drawn.Elements.Add(added.Reference);
            PdfDictionary entry = new PdfDictionary(pdfPage.Owner);
            entry.Elements.SetName("/Subtype", "/" + subtype);
            entry.Elements.SetString("/Text", text ?? "");
            entry.Elements.SetBoolean("/Image", image);
            entry.Elements["/Drawn"] = drawn;
            PdfArray all = pdfPage.Elements.GetArray(Key);
            if (all == null)
                pdfPage.Elements[Key] = all = new PdfArray(pdfPage.Owner);
            all.Elements.Add(entry);
        }

        private static IEnumerable<PdfDictionary> Streams(PdfPage page) => page.Contents.Elements.Select(e => (e is PdfReference r ? r.Value : e) as PdfDictionary).Where(d => d != null).ToList();
    }
}

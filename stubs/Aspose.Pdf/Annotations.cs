// Stand-in for Aspose.Pdf (not served): page annotations as /Annot dictionaries in the page's /Annots, written from the callers on PDFsharp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace Aspose.Pdf.Annotations
{
    public enum AnnotationType { Text = 0, FreeText = 6, FileAttachment = 15, Watermark = 20 }
    public enum TextIcon { Note, Comment, Key, Help, NewParagraph, Paragraph, Insert }

    public abstract class Annotation
    {
        /// <summary>The /Annot dictionary (written into the page's document).</summary>
        internal PdfDictionary Dict;

        internal Annotation(Aspose.Pdf.Page page, PdfDictionary dict) { Page = page; Dict = dict; }
        internal Annotation(Aspose.Pdf.Page page, Aspose.Pdf.Rectangle rect, string subtype)
        {
            Page = page;
            Dict = new PdfDictionary(page.Owner.PdfDoc);
            Dict.Elements.SetName("/Type", "/Annot");
            Dict.Elements.SetName("/Subtype", subtype);
            Dict.Elements["/Rect"] = rect.ToPdf();
            Dict.Elements["/M"] = new PdfDate(DateTime.Now);
        }

        internal static Annotation Wrap(Aspose.Pdf.Page page, PdfDictionary dict)
        {
            switch (dict.Elements.GetName("/Subtype"))
            {
                case "/Text": return new TextAnnotation(page, dict);
                case "/FreeText": return new FreeTextAnnotation(page, dict);
                case "/Watermark": return new WatermarkAnnotation(page, dict);
                case "/FileAttachment": return new FileAttachmentAnnotation(page, dict);
                default: return new OtherAnnotation(page, dict);
            }
        }

        public virtual AnnotationType AnnotationType => (AnnotationType)(-1);
        public Aspose.Pdf.Page Page { get; }
        public Aspose.Pdf.Rectangle Rect
        {
            get { PdfRectangle r = Dict.Elements.GetRectangle("/Rect"); return new Aspose.Pdf.Rectangle(r.X1, r.Y1, r.X2, r.Y2); }
        }
        public string Contents { get { return Get("/Contents"); } set { Set("/Contents", value); } }
        public string Name { get { return Get("/NM"); } set { Set("/NM", value); } }
        public int PageIndex => Page.Number;
        public Aspose.Pdf.Color Color
        {
            get
            {
                PdfArray c = Dict.Elements.GetArray("/C");
                if (c == null || c.Elements.Count != 3)
                    return null;
                return Aspose.Pdf.Color.FromRgb(System.Drawing.Color.FromArgb((int)(c.Elements.GetReal(0) * 255), (int)(c.Elements.GetReal(1) * 255), (int)(c.Elements.GetReal(2) * 255)));
            }
            set
            {
                System.Drawing.Color c = value.ToRgb();
                Dict.Elements["/C"] = new PdfArray(Dict.Owner, new PdfReal(c.R / 255.0), new PdfReal(c.G / 255.0), new PdfReal(c.B / 255.0));
            }
        }

        internal string Get(string key) => Dict.Elements.ContainsKey(key) ? Dict.Elements.GetString(key) : null;
        internal void Set(string key, string value)
        {
            if (value == null) Dict.Elements.Remove(key);
            else Dict.Elements[key] = new PdfString(value, PdfStringEncoding.Unicode);
        }

        /// <summary>A Form XObject that shows lines of text in Helvetica, set as the normal appearance (/AP /N).</summary>
        internal void SetTextAppearance(string[] lines, double fontSize, System.Drawing.Color color)
        {
            PdfRectangle r = Dict.Elements.GetRectangle("/Rect");
            PdfSharp.Pdf.PdfDocument doc = Dict.Owner;
            PdfDictionary font = new PdfDictionary(doc);
            font.Elements.SetName("/Type", "/Font");
            font.Elements.SetName("/Subtype", "/Type1");
            font.Elements.SetName("/BaseFont", "/Helvetica");
            font.Elements.SetName("/Encoding", "/WinAnsiEncoding");
            PdfDictionary fonts = new PdfDictionary(doc);
            fonts.Elements["/Helv"] = font;
            PdfDictionary resources = new PdfDictionary(doc);
            resources.Elements["/Font"] = fonts;
            StringBuilder sb = new StringBuilder();
            string F(double v) => v.ToString("0.###", CultureInfo.InvariantCulture);
            sb.Append("BT /Helv ").Append(F(fontSize)).Append(" Tf ");
            sb.Append(F(color.R / 255.0)).Append(' ').Append(F(color.G / 255.0)).Append(' ').Append(F(color.B / 255.0)).Append(" rg ");
            sb.Append(F(fontSize * 1.2)).Append(" TL 2 ").Append(F(r.Height - fontSize - 2)).Append(" Td ");
            foreach (string line in lines)
            {
                sb.Append('(');
                foreach (char ch in line)
                {
                    if (ch == '(' || ch == ')' || ch == '\\') sb.Append('\\').Append(ch);
                    else if (ch < 32 || ch > 255) sb.Append('?');
                    else if (ch > 126) sb.Append('\\').Append(Convert.ToString(ch, 8));
                    else sb.Append(ch);
                }
                sb.Append(") Tj T* ");
            }
            sb.Append("ET");
            PdfDictionary form = new PdfDictionary(doc);
            form.Elements.SetName("/Type", "/XObject");
            form.Elements.SetName("/Subtype", "/Form");
            form.Elements["/BBox"] = new PdfRectangle(new PdfSharp.Drawing.XPoint(0, 0), new PdfSharp.Drawing.XPoint(r.Width, r.Height));
            form.Elements["/Resources"] = resources;
            form.CreateStream(Encoding.ASCII.GetBytes(sb.ToString()));
            doc.Internals.AddObject(form);
            PdfDictionary ap = new PdfDictionary(doc);
            ap.Elements["/N"] = form.Reference;
            Dict.Elements["/AP"] = ap;
        }
    }

    internal sealed class OtherAnnotation : Annotation { internal OtherAnnotation(Aspose.Pdf.Page page, PdfDictionary dict) : base(page, dict) { } }

    public abstract class MarkupAnnotation : Annotation
    {
        internal MarkupAnnotation(Aspose.Pdf.Page page, PdfDictionary dict) : base(page, dict) { }
        internal MarkupAnnotation(Aspose.Pdf.Page page, Aspose.Pdf.Rectangle rect, string subtype) : base(page, rect, subtype) { }
        public string Title { get { return Get("/T"); } set { Set("/T", value); } }
        public double Opacity
        {
            get { return Dict.Elements.ContainsKey("/CA") ? Dict.Elements.GetReal("/CA") : 1; }
            set { Dict.Elements.SetReal("/CA", value); }
        }
    }

    public sealed class TextAnnotation : MarkupAnnotation
    {
        internal TextAnnotation(Aspose.Pdf.Page page, PdfDictionary dict) : base(page, dict) { }
        public TextAnnotation(Aspose.Pdf.Page page, Aspose.Pdf.Rectangle rect) : base(page, rect, "/Text") { }
        public override AnnotationType AnnotationType => AnnotationType.Text;
        public bool Open { get { return Dict.Elements.GetBoolean("/Open"); } set { Dict.Elements.SetBoolean("/Open", value); } }
        public TextIcon Icon
        {
            get { return Enum.TryParse(Dict.Elements.GetName("/Name").TrimStart('/'), out TextIcon icon) ? icon : TextIcon.Note; }
            set { Dict.Elements.SetName("/Name", "/" + value); }
        }
    }

    public sealed class FreeTextAnnotation : MarkupAnnotation
    {
        private readonly DefaultAppearance _appearance;
        internal FreeTextAnnotation(Aspose.Pdf.Page page, PdfDictionary dict) : base(page, dict) { }
        public FreeTextAnnotation(Aspose.Pdf.Page page, Aspose.Pdf.Rectangle rect, DefaultAppearance appearance) : base(page, rect, "/FreeText")
        {
            _appearance = appearance;
            System.Drawing.Color c = appearance.Color;
            // This stub stores the font name given to DefaultAppearance but never uses it: /DA and
            // the drawn appearance always name Helvetica, whereas Aspose.Pdf applies the named
            // font.
            Dict.Elements.SetString("/DA", string.Format(CultureInfo.InvariantCulture, "/Helv {0:0.##} Tf {1:0.###} {2:0.###} {3:0.###} rg", appearance.FontSize, c.R / 255.0, c.G / 255.0, c.B / 255.0));
        }
        public override AnnotationType AnnotationType => AnnotationType.FreeText;
        /// <summary>The appearance follows the text; it is drawn when the annotation is added.</summary>
        internal void Draw()
        {
            if (_appearance != null)
                SetTextAppearance((Contents ?? "").Split(new[] { "\r\n", "\n" }, StringSplitOptions.None), _appearance.FontSize, _appearance.Color);
        }
    }

    public sealed class WatermarkAnnotation : Annotation
    {
        internal WatermarkAnnotation(Aspose.Pdf.Page page, PdfDictionary dict) : base(page, dict) { }
        public WatermarkAnnotation(Aspose.Pdf.Page page, Aspose.Pdf.Rectangle rect) : base(page, rect, "/Watermark") { }
        public override AnnotationType AnnotationType => AnnotationType.Watermark;
        public double Opacity
        {
            get { return Dict.Elements.ContainsKey("/CA") ? Dict.Elements.GetReal("/CA") : 1; }
            set { Dict.Elements.SetReal("/CA", value); }
        }
        public void SetTextAndState(string[] text, Aspose.Pdf.Text.TextState textState)
        {
            // This stub uses only the text state's font size (12 when it is unset or not positive)
            // and its foreground colour, and ignores the rest, including the font, which
            // Aspose.Pdf uses when it draws the watermark text.
            double size = textState?.FontSize > 0 ? textState.FontSize : 12;
            System.Drawing.Color color = textState?.ForegroundColor?.ToRgb() ?? System.Drawing.Color.Black;
            SetTextAppearance(text ?? new string[0], size, color);
        }
    }

    public sealed class FileAttachmentAnnotation : MarkupAnnotation
    {
        internal FileAttachmentAnnotation(Aspose.Pdf.Page page, PdfDictionary dict) : base(page, dict) { }
        public override AnnotationType AnnotationType => AnnotationType.FileAttachment;
        public Aspose.Pdf.FileSpecification File
        {
            get
            {
                PdfItem fs = Dict.Elements["/FS"];
                PdfDictionary spec = (fs is PdfReference r ? r.Value : fs) as PdfDictionary;
                return spec == null ? null : new Aspose.Pdf.FileSpecification(spec);
            }
            set { Dict.Elements["/FS"] = value.Write(Dict.Owner).Reference; }
        }
    }

    public sealed class DefaultAppearance
    {
        public DefaultAppearance(string fontName, double fontSize, System.Drawing.Color color) { FontName = fontName; FontSize = fontSize; Color = color; }
        internal string FontName { get; }
        internal double FontSize { get; }
        internal System.Drawing.Color Color { get; }
    }

    /// <summary>The page's /Annots array; as in the library, adding or deleting while it is enumerated throws.</summary>
    public sealed class AnnotationCollection : IEnumerable<Annotation>
    {
        private readonly Aspose.Pdf.Page _page;
        internal AnnotationCollection(Aspose.Pdf.Page page) { _page = page; }

        private PdfArray Annots(bool create)
        {
            PdfPage page = _page.PdfPage;
            PdfArray annots = page.Elements.GetArray("/Annots");
            if (annots == null && create)
            {
                annots = new PdfArray(page.Owner);
                page.Elements["/Annots"] = annots;
            }
            return annots;
        }

        private List<Annotation> Items()
        {
            PdfArray annots = Annots(false);
            if (annots == null)
                return new List<Annotation>();
            return annots.Elements.Select(e => (e is PdfReference r ? r.Value : e) as PdfDictionary).Where(d => d != null).Select(d => Annotation.Wrap(_page, d)).ToList();
        }

        public int Count => Items().Count;
        public Annotation this[int index] => Items()[index - 1];        // 1-based

        public void Add(Annotation annotation)
        {
            (annotation as FreeTextAnnotation)?.Draw();
            PdfDictionary dict = annotation.Dict;
            if (dict.Reference == null)
                dict.Owner.Internals.AddObject(dict);
            dict.Elements["/P"] = _page.PdfPage.Reference;
            Annots(true).Elements.Add(dict.Reference);
        }

        public void Delete(Annotation annotation)
        {
            PdfArray annots = Annots(false);
            if (annots == null)
                return;
            for (int i = annots.Elements.Count - 1; i >= 0; i--)
            {
                PdfItem e = annots.Elements[i];
                if ((e is PdfReference r ? r.Value : e) == annotation.Dict)
                    annots.Elements.RemoveAt(i);
            }
        }

        public void Delete(int index) { Delete(Items()[index - 1]); }
        public void Delete() { Annots(false)?.Elements.Clear(); }

        public IEnumerator<Annotation> GetEnumerator()
        {
            int count = Annots(false)?.Elements.Count ?? 0;
            foreach (Annotation annotation in Items())
            {
                yield return annotation;
                if ((Annots(false)?.Elements.Count ?? 0) != count)
                    throw new InvalidOperationException("Collection was modified; enumeration operation may not execute.");
            }
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

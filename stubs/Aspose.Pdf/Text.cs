// Stand-in for Aspose.Pdf (not served): text extraction and search on PdfPig, replacement drawn over the old text with PDFsharp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Tokens;
using UglyToad.PdfPig.DocumentLayoutAnalysis.WordExtractor;
using UglyToad.PdfPig.Util;
using PigDocument = UglyToad.PdfPig.PdfDocument;
using PigPage = UglyToad.PdfPig.Content.Page;

namespace Aspose.Pdf.Text
{
    public class TextExtractionOptions
    {
        public enum TextFormattingMode { Pure, Raw, Flatten, MemorySaving }
        public TextExtractionOptions(TextFormattingMode formattingMode) { FormattingMode = formattingMode; }
        public TextFormattingMode FormattingMode { get; }
    }

    public class TextSearchOptions
    {
        public TextSearchOptions(bool isRegularExpressionUsed) { IsRegularExpressionUsed = isRegularExpressionUsed; }
        public bool IsRegularExpressionUsed { get; }
    }

    /// <summary>Gathers the text of the visited pages (each Visit adds a page), words in reading order, one line a line.</summary>
    public class TextAbsorber
    {
        private readonly StringBuilder text = new StringBuilder();
        /// <summary>
        /// ExtractionOptions is never read in this stub: every formatting mode gives the same
        /// reading-order text. In Aspose, the mode (Pure, Raw and so on) changes how the extracted
        /// text is laid out.
        /// </summary>
        public TextExtractionOptions ExtractionOptions { get; set; }
        public string Text => text.ToString();

        public virtual void Visit(Aspose.Pdf.Page page)
        {
            using (PigDocument pig = page.Owner.OpenPig())
                Absorb(page, pig);
        }

        /// <summary>Visits many pages over one PdfPig reading (PageCollection.Accept).</summary>
        internal virtual void VisitAll(IEnumerable<Aspose.Pdf.Page> pages)
        {
            List<Aspose.Pdf.Page> list = pages.ToList();
            if (list.Count == 0)
                return;
            using (PigDocument pig = list[0].Owner.OpenPig())
                foreach (Aspose.Pdf.Page page in list)
                    Absorb(page, pig);
        }

        internal virtual void Absorb(Aspose.Pdf.Page page, PigDocument pig)
        {
            if (text.Length > 0)
                text.Append(Environment.NewLine);
            text.Append(PageText.Read(pig.GetPage(page.Number)).Text);
        }
    }

    /// <summary>Finds every occurrence of a phrase (or regular expression) on the visited pages; each Visit starts a new search.</summary>
    public class TextFragmentAbsorber : TextAbsorber
    {
        private readonly string phrase;
        public TextFragmentAbsorber(string phrase) { this.phrase = phrase; }
        public TextFragmentAbsorber(string phrase, TextSearchOptions textSearchOptions) { this.phrase = phrase; TextSearchOptions = textSearchOptions; }
        public TextSearchOptions TextSearchOptions { get; set; }
        public TextFragmentCollection TextFragments { get; private set; } = new TextFragmentCollection();

        public override void Visit(Aspose.Pdf.Page page)
        {
            TextFragments = new TextFragmentCollection();
            base.Visit(page);
        }

        internal override void VisitAll(IEnumerable<Aspose.Pdf.Page> pages)
        {
            TextFragments = new TextFragmentCollection();
            base.VisitAll(pages);
        }

        internal override void Absorb(Aspose.Pdf.Page page, PigDocument pig)
        {
            PageText pageText = PageText.Read(pig.GetPage(page.Number));
            IEnumerable<(int Index, int Length)> found = TextSearchOptions != null && TextSearchOptions.IsRegularExpressionUsed
                ? Regex.Matches(pageText.Text, phrase).Where(m => m.Length > 0).Select(m => (m.Index, m.Length))
                : Occurrences(pageText.Text, phrase);
            foreach ((int index, int length) in found)
            {
                List<Letter> letters = pageText.Letters.Skip(index).Take(length).Where(l => l != null).ToList();
                if (letters.Count > 0)
                    TextFragments.Items.Add(new TextFragment(page, pageText.Text.Substring(index, length), letters, pageText.LetterCount, pig));
            }
        }

        private static IEnumerable<(int, int)> Occurrences(string text, string phrase)
        {
            if (string.IsNullOrEmpty(phrase))
                yield break;
            for (int i = text.IndexOf(phrase, StringComparison.Ordinal); i >= 0; i = text.IndexOf(phrase, i + phrase.Length, StringComparison.Ordinal))
                yield return (i, phrase.Length);
        }
    }

    public sealed class TextFragmentCollection : IEnumerable<TextFragment>
    {
        internal readonly List<TextFragment> Items = new List<TextFragment>();
        public int Count => Items.Count;
        public TextFragment this[int index] => Items[index - 1];        // 1-based
        public IEnumerator<TextFragment> GetEnumerator() => Items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A piece of text: either found on a page (setting Text then draws the replacement), or a paragraph to lay out.</summary>
    public class TextFragment : Aspose.Pdf.BaseParagraph
    {
        private string text;
        private readonly Aspose.Pdf.Page page;
        private readonly double left, bottom, right, top, baseline;
        private readonly int letterCount;
        private bool replaced;
        private PdfDictionary drawn;

        public TextFragment(string text)
        {
            this.text = text;
            TextState = new TextFragmentState { Owner = this };
        }

        internal TextFragment(Aspose.Pdf.Page page, string text, List<Letter> letters, int letterCount, PigDocument pig) : this(text)
        {
            this.page = page;
            this.letterCount = letterCount;
            Letter first = letters[0];
            baseline = first.StartBaseLine.Y;
            double size = first.PointSize;
            left = letters.Min(l => l.GlyphRectangle.Left);
            right = letters.Max(l => l.GlyphRectangle.Right);
            bottom = Math.Min(letters.Min(l => l.GlyphRectangle.Bottom), baseline - 0.25 * size);
            top = Math.Max(letters.Max(l => l.GlyphRectangle.Top), baseline + 0.9 * size);
            Position = new Position(first.StartBaseLine.X, baseline);
            string name = first.FontName ?? "";
            int plus = name.IndexOf('+');
            Font font = new Font(plus == 6 ? name.Substring(7) : name) { IsSubset = plus == 6, IsEmbedded = FontFacts.IsEmbedded(pig, first) };
            font.IsAccessible = true;
            (double r, double g, double b) = first.Color?.ToRGBValues() ?? (0, 0, 0);
            TextFragmentState state = TextState;
            state.Font = font;
            state.FontSize = (float)Math.Round(size, 2);
            state.ForegroundColor = Aspose.Pdf.Color.FromRgb(System.Drawing.Color.FromArgb((int)Math.Round(r * 255), (int)Math.Round(g * 255), (int)Math.Round(b * 255)));
        }

        public string Text
        {
            get => text;
            // For a found fragment, the old glyphs stay in the page content, covered by an opaque
            // box (white unless a background colour is set) with the new text drawn on top. Aspose
            // rewrites the text in the page content itself and draws no such box.
            set
            {
                text = value;
                if (page != null)
                {
                    replaced = true;
                    Repaint();
                }
            }
        }

        public Position Position { get; }
        public TextFragmentState TextState { get; }

        /// <summary>Covers the old text's box and draws the new text at its baseline; drawn again (in place of the last drawing) when the state changes.</summary>
        internal void Repaint()
        {
            if (!replaced)
                return;
            PdfPage pdfPage = page.PdfPage;
            if (drawn == null)
                Covers.Add(pdfPage, left, bottom, right, top, letterCount);
            else
            {
                PdfArray contents = pdfPage.Contents;
                for (int i = contents.Elements.Count - 1; i >= 0; i--)
                    if (contents.Elements[i] is PdfReference r && r.Value == drawn)
                        contents.Elements.RemoveAt(i);
            }
            HashSet<PdfItem> before = new HashSet<PdfItem>(pdfPage.Contents.Elements.Select(e => e is PdfReference r ? r.Value : e));
            double h = pdfPage.Height.Point;
            using (XGraphics gfx = XGraphics.FromPdfPage(pdfPage, XGraphicsPdfPageOptions.Append))
            {
                System.Drawing.Color back = TextState.BackgroundColor?.ToRgb() ?? System.Drawing.Color.White;
                if (back.A == 0)
                    back = System.Drawing.Color.White;
                gfx.DrawRectangle(new XSolidBrush(XColor.FromArgb(back.R, back.G, back.B)), left, h - top, right - left, top - bottom);
                XFont font = FontFacts.XFont(TextState.Font, TextState.FontSize);
                gfx.DrawString(text ?? "", font, FontFacts.Brush(TextState.ForegroundColor), left, h - baseline, XStringFormats.BaseLineLeft);
            }
            drawn = pdfPage.Contents.Elements.Select(e => e is PdfReference r ? r.Value : e).OfType<PdfDictionary>().LastOrDefault(d => !before.Contains(d));
        }
    }

    public class TextState
    {
        private Font font;
        private float fontSize = 12;
        private Aspose.Pdf.Color foregroundColor, backgroundColor;
        internal TextFragment Owner;

        public TextState() { }
        public TextState(string fontFamily) { font = FontRepository.FindFont(fontFamily); }
        public Font Font { get => font; set { font = value; Owner?.Repaint(); } }
        public float FontSize { get => fontSize; set { fontSize = value; Owner?.Repaint(); } }
        public Aspose.Pdf.Color ForegroundColor { get => foregroundColor; set { foregroundColor = value; Owner?.Repaint(); } }
        public Aspose.Pdf.Color BackgroundColor { get => backgroundColor; set { backgroundColor = value; Owner?.Repaint(); } }
    }

    public sealed class TextFragmentState : TextState { }

    public sealed class Position
    {
        public Position(double xIndent, double yIndent) { XIndent = xIndent; YIndent = yIndent; }
        public double XIndent { get; }
        public double YIndent { get; }
    }

    /// <summary>A font by its name (the family that PDFsharp is asked for when text is drawn with it).</summary>
    public sealed class Font
    {
        internal Font(string fontName) { FontName = fontName; }
        public string FontName { get; }
        /// <summary>
        /// IsAccessible is true for every Font this stub makes, from found text or from
        /// FontRepository. In Aspose, it tells whether the font is actually available on the
        /// system.
        /// </summary>
        public bool IsAccessible { get; internal set; }
        public bool IsEmbedded { get; internal set; }
        public bool IsSubset { get; internal set; }
    }

    public static class FontRepository
    {
        /// <summary>
        /// This stub never fails: any name gives a Font of that name, and a null or empty name
        /// gives Helvetica. Aspose's FindFont throws FontNotFoundException for a font it cannot
        /// find.
        /// </summary>
        public static Font FindFont(string fontName) => new Font(string.IsNullOrEmpty(fontName) ? "Helvetica" : fontName) { IsAccessible = true };
    }

    /// <summary>Helpers shared by text replacement, stamps and paragraph layout: the PDFsharp font and brush for a font and colour.</summary>
    internal static class FontFacts
    {
        internal static XFont XFont(Font font, double size)
        {
            FontSource.Ensure();
            string name = font?.FontName ?? "Helvetica";
            bool bold = name.IndexOf("bold", StringComparison.OrdinalIgnoreCase) >= 0;
            bool italic = name.IndexOf("italic", StringComparison.OrdinalIgnoreCase) >= 0 || name.IndexOf("oblique", StringComparison.OrdinalIgnoreCase) >= 0;
            XFontStyleEx style = bold && italic ? XFontStyleEx.BoldItalic : bold ? XFontStyleEx.Bold : italic ? XFontStyleEx.Italic : XFontStyleEx.Regular;
            return new XFont(name, size > 0 ? size : 12, style);
        }

        internal static XBrush Brush(Aspose.Pdf.Color color) => Brush(color?.ToRgb() ?? System.Drawing.Color.Black, System.Drawing.Color.Black);

        internal static XBrush Brush(System.Drawing.Color c, System.Drawing.Color fallback)
        {
            if (c.A == 0)
                c = fallback;
            return new XSolidBrush(XColor.FromArgb(c.A, c.R, c.G, c.B));
        }

        /// <summary>True when the letter's font dictionary (or its descendant) has a FontFile stream.</summary>
        internal static bool IsEmbedded(PigDocument pig, Letter letter)
        {
            try
            {
                IndirectReference? reference = letter.FontDetails?.FontDictionaryReference;
                if (reference == null)
                    return false;
                DictionaryToken dict = Resolve(pig, new IndirectReferenceToken(reference.Value)) as DictionaryToken;
                if (dict != null && dict.TryGet(NameToken.DescendantFonts, out IToken desc) && Resolve(pig, desc) is ArrayToken array && array.Length > 0)
                    dict = Resolve(pig, array[0]) as DictionaryToken;
                if (dict == null || !dict.TryGet(NameToken.FontDescriptor, out IToken fd) || !(Resolve(pig, fd) is DictionaryToken descriptor))
                    return false;
                return descriptor.ContainsKey(NameToken.FontFile) || descriptor.ContainsKey(NameToken.FontFile2) || descriptor.ContainsKey(NameToken.FontFile3);
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static IToken Resolve(PigDocument pig, IToken token) => token is IndirectReferenceToken r ? pig.Structure.GetObject(r.Data).Data : token;
    }

    /// <summary>The boxes that replaced text was covered with, kept in the page dictionary so that extraction can drop the old glyphs.</summary>
    internal static class Covers
    {
        private const string Key = "/BelveNexCovers";

        internal static void Add(PdfPage page, double left, double bottom, double right, double top, int letterCount)
        {
            PdfArray all = page.Elements.GetArray(Key);
            if (all == null)
                page.Elements[Key] = all = new PdfArray(page.Owner);
            all.Elements.Add(new PdfArray(page.Owner, new PdfReal(left), new PdfReal(bottom), new PdfReal(right), new PdfReal(top), new PdfInteger(letterCount)));
        }

        /// <summary>True when the letter (the index-th drawn on the page) was drawn before a cover that hides it.</summary>
        internal static bool Hidden(List<double[]> covers, Letter letter, int index)
        {
            double x = (letter.GlyphRectangle.Left + letter.GlyphRectangle.Right) / 2, y = (letter.GlyphRectangle.Bottom + letter.GlyphRectangle.Top) / 2;
            return covers.Any(c => index < c[4] && x >= c[0] && x <= c[2] && y >= c[1] && y <= c[3]);
        }

        internal static List<double[]> Read(PigPage page)
        {
            List<double[]> covers = new List<double[]>();
            if (page.Dictionary.TryGet(NameToken.Create(Key.Substring(1)), out IToken token) && token is ArrayToken array)
                foreach (ArrayToken item in array.Data.OfType<ArrayToken>())
                    covers.Add(item.Data.OfType<NumericToken>().Select(n => n.Double).ToArray());
            return covers.Where(c => c.Length == 5).ToList();
        }
    }

    /// <summary>A page's text in reading order (lines top-down, words left to right) with the letter behind each character.</summary>
    internal sealed class PageText
    {
        internal string Text;
        internal List<Letter> Letters;     // null for the spaces and line breaks put between words and lines
        internal int LetterCount;

        internal static PageText Read(PigPage page)
        {
            List<double[]> covers = Covers.Read(page);
            IReadOnlyList<Letter> all = page.Letters;
            List<Letter> kept = all.Where((l, i) => !Covers.Hidden(covers, l, i)).ToList();
            List<Letter> horizontal = kept.Where(l => l.TextOrientation == TextOrientation.Horizontal).ToList();
            List<Word> words = DefaultWordExtractor.Instance.GetWords(horizontal).Concat(NearestNeighbourWordExtractor.Instance.GetWords(kept.Except(horizontal).ToList()))
                .Where(w => !string.IsNullOrWhiteSpace(w.Text)).ToList();
            List<List<Word>> lines = new List<List<Word>>();
            foreach (Word word in words.OrderByDescending(w => w.Letters[0].StartBaseLine.Y).ThenBy(w => w.BoundingBox.Left))
            {
                double y = word.Letters[0].StartBaseLine.Y;
                List<Word> line = lines.LastOrDefault();
                if (line != null && word.TextOrientation == TextOrientation.Horizontal && line[0].TextOrientation == TextOrientation.Horizontal && Math.Abs(line[0].Letters[0].StartBaseLine.Y - y) <= Math.Max(1, 0.4 * word.Letters[0].PointSize))
                    line.Add(word);
                else
                    lines.Add(new List<Word> { word });
            }
            PageText result = new PageText { Letters = new List<Letter>(), LetterCount = all.Count };
            StringBuilder sb = new StringBuilder();
            foreach (List<Word> line in lines)
            {
                if (sb.Length > 0)
                    Put(sb, result.Letters, Environment.NewLine, null);
                bool firstWord = true;
                foreach (Word word in line.OrderBy(w => w.BoundingBox.Left))
                {
                    if (!firstWord)
                        Put(sb, result.Letters, " ", null);
                    firstWord = false;
                    foreach (Letter letter in word.Letters)
                        Put(sb, result.Letters, letter.Value, letter);
                }
            }
            result.Text = sb.ToString();
            return result;
        }

        private static void Put(StringBuilder sb, List<Letter> letters, string value, Letter letter)
        {
            sb.Append(value);
            for (int i = 0; i < value.Length; i++)
                letters.Add(letter);
        }
    }
}

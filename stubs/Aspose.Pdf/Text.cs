// Stand-in for Aspose.Pdf (not served): only the members that the plug-in calls, written from its callers.
#pragma warning disable CS0067
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
namespace Aspose.Pdf.Text
{
    public class TextExtractionOptions
    {
        public enum TextFormattingMode { Pure, Raw, Flatten, MemorySaving }
        public TextExtractionOptions(TextFormattingMode formattingMode) => throw null;
    }
    public class TextSearchOptions { public TextSearchOptions(bool isRegularExpressionUsed) => throw null; }
    public class TextAbsorber
    {
        public TextExtractionOptions ExtractionOptions { get; set; }
        public string Text => throw null;
        public void Visit(Aspose.Pdf.Page page) => throw null;
    }
    public class TextFragmentAbsorber : TextAbsorber
    {
        public TextFragmentAbsorber(string phrase) => throw null;
        public TextFragmentAbsorber(string phrase, TextSearchOptions textSearchOptions) => throw null;
        public TextSearchOptions TextSearchOptions { get; set; }
        public TextFragmentCollection TextFragments => throw null;
    }
    public sealed class TextFragmentCollection : IEnumerable<TextFragment>
    {
        public int Count => throw null;
        public TextFragment this[int index] => throw null;        // 1-based
        public IEnumerator<TextFragment> GetEnumerator() => throw null;
        IEnumerator IEnumerable.GetEnumerator() => throw null;
    }
    public class TextFragment : Aspose.Pdf.BaseParagraph
    {
        public TextFragment(string text) => throw null;
        public string Text { get; set; }
        public Position Position => throw null;
        public TextFragmentState TextState => throw null;
    }
    public class TextState
    {
        public TextState() => throw null;
        public TextState(string fontFamily) => throw null;
        public Font Font { get; set; }
        public float FontSize { get; set; }
        public Aspose.Pdf.Color ForegroundColor { get; set; }
        public Aspose.Pdf.Color BackgroundColor { get; set; }
    }
    public sealed class TextFragmentState : TextState { }
    public sealed class Position { public double XIndent => throw null; public double YIndent => throw null; }
    public sealed class Font { public string FontName => throw null; public bool IsAccessible => throw null; public bool IsEmbedded => throw null; public bool IsSubset => throw null; }
    public static class FontRepository { public static Font FindFont(string fontName) => throw null; }
}

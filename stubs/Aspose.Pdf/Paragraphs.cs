// Stand-in for Aspose.Pdf (not served): paragraphs laid out top-down on pages with PDFsharp, written from the callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using Aspose.Pdf.Text;
namespace Aspose.Pdf
{
    public abstract class BaseParagraph { }

    /// <summary>The paragraphs added to a page; they reach the page (and the pages after it) before the document is saved or read.</summary>
    public sealed class Paragraphs
    {
        private readonly List<BaseParagraph> pending = new List<BaseParagraph>();
        private Page cursorPage;
        private double cursorY;

        static Paragraphs()
        {
            Document.BeforeSave = document =>
            {
                foreach (Page page in document.Pages.ToList())
                    page.Paragraphs.Lay(page);
            };
        }

        public void Add(BaseParagraph paragraph)
        {
            pending.Add(paragraph);
        }

        /// <summary>Lays the pending paragraphs out from where the last one ended, inside the margins, wrapping at words and adding pages.</summary>
        private void Lay(Page home)
        {
            if (pending.Count == 0)
                return;
            if (cursorPage == null)
            {
                cursorPage = home;
                PageInfo info = home.PageInfo;
                if (info.IsLandscape && info.Width < info.Height)
                    home.SetPageSize(info.Height, info.Width);
                cursorY = info.Margin.Top;
            }
            XGraphics gfx = XGraphics.FromPdfPage(cursorPage.PdfPage, XGraphicsPdfPageOptions.Append);
            try
            {
                foreach (BaseParagraph paragraph in pending)
                {
                    TextState state = (paragraph as TextFragment)?.TextState;
                    string text = paragraph is HtmlFragment html ? html.Text : (paragraph as TextFragment)?.Text;
                    XFont font = FontFacts.XFont(state?.Font, state?.FontSize ?? 12);
                    XBrush brush = FontFacts.Brush(state?.ForegroundColor);
                    System.Drawing.Color back = state?.BackgroundColor?.ToRgb() ?? System.Drawing.Color.Transparent;
                    double lineHeight = font.GetHeight();
                    foreach (string source in (text ?? string.Empty).Replace("\r\n", "\n").Replace('\r', '\n').Replace("\t", "    ").Split('\n'))
                    {
                        PageInfo info = cursorPage.PageInfo;
                        foreach (string line in Wrap(gfx, source, font, Math.Max(10, info.Width - info.Margin.Left - info.Margin.Right)))
                        {
                            info = cursorPage.PageInfo;
                            if (cursorY + lineHeight > info.Height - info.Margin.Bottom && cursorY > info.Margin.Top)
                            {
                                gfx.Dispose();
                                Page next = cursorPage.Owner.Pages.Add();
                                next.SetPageSize(info.Width, info.Height);
                                next.PageInfo.IsLandscape = info.IsLandscape;
                                next.PageInfo.Margin = info.Margin;
                                cursorPage = next;
                                cursorY = info.Margin.Top;
                                gfx = XGraphics.FromPdfPage(cursorPage.PdfPage, XGraphicsPdfPageOptions.Append);
                            }
                            if (back.A != 0 && line.Length > 0)
                                gfx.DrawRectangle(new XSolidBrush(XColor.FromArgb(back.A, back.R, back.G, back.B)), info.Margin.Left, cursorY, gfx.MeasureString(line, font).Width, lineHeight);
                            if (line.Length > 0)
                                gfx.DrawString(line, font, brush, info.Margin.Left, cursorY, XStringFormats.TopLeft);
                            cursorY += lineHeight;
                        }
                    }
                }
                pending.Clear();
            }
            finally
            {
                gfx.Dispose();
            }
        }

        /// <summary>Breaks one source line at spaces (and inside words wider than the line).</summary>
        private static IEnumerable<string> Wrap(XGraphics gfx, string source, XFont font, double width)
        {
            string line = string.Empty;
            foreach (string word in source.Split(' '))
            {
                string candidate = line.Length == 0 ? word : line + " " + word;
                if (gfx.MeasureString(candidate, font).Width <= width)
                {
                    line = candidate;
                    continue;
                }
                if (line.Length > 0)
                    yield return line;
                line = word;
                while (line.Length > 1 && gfx.MeasureString(line, font).Width > width)
                {
                    int fit = 1;
                    while (fit < line.Length && gfx.MeasureString(line.Substring(0, fit + 1), font).Width <= width)
                        fit++;
                    yield return line.Substring(0, fit);
                    line = line.Substring(fit);
                }
            }
            yield return line;
        }
    }

    /// <summary>HTML laid out as its plain text: tags stripped, block ends made line breaks, entities decoded.</summary>
    public class HtmlFragment : BaseParagraph
    {
        /// <summary>
        /// Only the plain text survives here: bold, headings, lists, tables, images and CSS all
        /// become lines in the one TextState font. Aspose renders the HTML with its formatting.
        /// </summary>
        public HtmlFragment(string text)
        {
            string html = Regex.Replace(text ?? string.Empty, @"<(script|style|head)\b.*?</\1\s*>", string.Empty, RegexOptions.Singleline | RegexOptions.IgnoreCase);
            html = Regex.Replace(html, @"<!--.*?-->", string.Empty, RegexOptions.Singleline);
            html = Regex.Replace(html, @"\s+", " ");
            html = Regex.Replace(html, @"<br\s*/?>|</?(p|div|h[1-6]|li|tr|ul|ol|table|blockquote|pre)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            html = WebUtility.HtmlDecode(Regex.Replace(html, @"<[^>]*>", string.Empty));
            Text = Regex.Replace(string.Join("\n", html.Split('\n').Select(l => l.Trim())), @"\n{3,}", "\n\n").Trim('\n');
        }

        internal string Text { get; }
    }
}

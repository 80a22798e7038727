// Stand-in for Aspose.Pdf (not served): the font source that PDFsharp needs on Linux.
// Every family is served from the DejaVu TrueType files of Debian's fonts-dejavu-core package.
using System;
using System.IO;
using PdfSharp.Fonts;

namespace Aspose.Pdf
{
    internal sealed class FontSource : IFontResolver
    {
        private const string FontFolder = "/usr/share/fonts/truetype/dejavu";
        private static readonly object Sync = new object();

        /// <summary>Sets this resolver for PDFsharp once; call before any XFont is made.</summary>
        internal static void Ensure()
        {
            lock (Sync)
            {
                if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new FontSource();
            }
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            bool mono = familyName != null && familyName.IndexOf("courier", StringComparison.OrdinalIgnoreCase) >= 0;
            string face = (mono ? "DejaVuSansMono" : "DejaVuSans") + (isBold && isItalic ? "-BoldOblique" : isBold ? "-Bold" : isItalic ? "-Oblique" : "");
            if (!System.IO.File.Exists(Path.Combine(FontFolder, face + ".ttf")))
                face = "DejaVuSans";
            return new FontResolverInfo(face);
        }

        public byte[] GetFont(string faceName)
        {
            return System.IO.File.ReadAllBytes(Path.Combine(FontFolder, faceName + ".ttf"));
        }
    }
}

// Stand-in for Aspose.Pdf (not served): only the members that the plug-in calls, written from its callers.
#pragma warning disable CS0067
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
namespace Aspose.Pdf.Facades
{
    public enum FontStyle { Courier, Helvetica, TimesRoman, Symbol, ZapfDingbats }
    public enum EncodingType { Identity_h, Identity_v, Cp1250, Cp1252, Cp1257, Winansi, Macroman,
                               Identity_H /* spelling used by PdfClient.cs:198; current Aspose has Identity_h */ }
    public sealed class FormattedText
    {
        public FormattedText(string text, System.Drawing.Color textColor, System.Drawing.Color backColor, FontStyle fontStyle, EncodingType encoding, bool embedded, float fontSize) => throw null;
        public FormattedText(string text, System.Drawing.Color textColor, System.Drawing.Color backColor, string fontName, EncodingType encoding, bool embedded, float fontSize) => throw null;
    }
    public sealed class Stamp
    {
        public Stamp() => throw null;
        public void BindLogo(FormattedText formattedText) => throw null;
        public void BindImage(string imageFile) => throw null;
        public void BindPdf(string pdfFile, int pageNumber) => throw null;
        public void SetImageSize(float width, float height) => throw null;
        public void SetOrigin(float originX, float originY) => throw null;
        public float Rotation { get; set; }
        public bool IsBackground { get; set; }
        public int[] Pages { get; set; }
    }
    public sealed class PdfFileStamp : IDisposable { public PdfFileStamp(Aspose.Pdf.Document document) => throw null; public void AddStamp(Stamp stamp) => throw null; public void Dispose() => throw null; }
}

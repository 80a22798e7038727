// Stand-in for Aspose.Pdf (not served): only the members that the plug-in calls, written from its callers.
#pragma warning disable CS0067
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
namespace Aspose.Pdf
{
    public class License { public void SetLicense(string licenseName) => throw null; public bool Embedded { get; set; } }
    public enum SaveFormat { Pdf, Doc, Html }
    public class LoadOptions { }
    public class HtmlLoadOptions : LoadOptions { public HtmlLoadOptions(string basePath) => throw null; public PageInfo PageInfo { get; set; } }
    public class MarginInfo { public double Top { get; set; } public double Bottom { get; set; } public double Left { get; set; } public double Right { get; set; } }
    public class PageInfo { public double Width { get; set; } public double Height { get; set; } public bool IsLandscape { get; set; } public MarginInfo Margin { get; set; } }
    public class PageSize { public static PageSize A4 => throw null; public double Width => throw null; public double Height => throw null; }
    public class Document : IDisposable
    {
        public Document() => throw null;
        public Document(string filename) => throw null;
        public Document(string filename, string password) => throw null;
        public Document(string filename, LoadOptions options) => throw null;
        public PageCollection Pages => throw null;
        public EmbeddedFileCollection EmbeddedFiles => throw null;
        public bool IsEncrypted => throw null;
        public void Save(string outputFileName) => throw null;
        public void Save(string outputFileName, SaveFormat format) => throw null;
        public void Decrypt() => throw null;
        public void Dispose() => throw null;
        /// <summary>The PDFsharp document behind this one (opened for modification).</summary>
        internal PdfSharp.Pdf.PdfDocument PdfDoc => throw null;
        /// <summary>A PdfPig reader over the document as it stands now (for text, positions, images).</summary>
        internal UglyToad.PdfPig.PdfDocument OpenPig() => throw null;
    }
    public sealed class PageCollection : IEnumerable<Page>
    {
        public Page this[int index] => throw null;                // 1-based
        public int Count => throw null;
        public Page Add() => throw null;
        public Page Add(Page page) => throw null;
        public void Add(PageCollection pages) => throw null;
        public Page Insert(int pageNumber) => throw null;
        public void Insert(int pageNumber, PageCollection pages) => throw null;
        public void Insert(int pageNumber, ICollection<Page> pages) => throw null;
        public void Delete(int index) => throw null;
        public void Delete(int[] pages) => throw null;
        public void Accept(Aspose.Pdf.Text.TextAbsorber visitor) => throw null;
        public void Accept(Aspose.Pdf.Text.TextFragmentAbsorber visitor) => throw null;
        public IEnumerator<Page> GetEnumerator() => throw null;
        IEnumerator IEnumerable.GetEnumerator() => throw null;
    }
    public sealed class Page
    {
        /// <summary>The document that holds this page, and the PDFsharp page behind it.</summary>
        internal Document Owner => throw null;
        internal PdfSharp.Pdf.PdfPage PdfPage => throw null;
        public int Number => throw null;
        public PageInfo PageInfo { get; set; }
        public Resources Resources => throw null;
        public Aspose.Pdf.Annotations.AnnotationCollection Annotations => throw null;
        public ArtifactCollection Artifacts => throw null;
        public Paragraphs Paragraphs { get; set; }
        public void AddStamp(Stamp stamp) => throw null;
        public void Accept(Aspose.Pdf.Text.TextAbsorber visitor) => throw null;
        public void Accept(Aspose.Pdf.Text.TextFragmentAbsorber visitor) => throw null;
        public void SetPageSize(double width, double height) => throw null;
        public void AddImage(Stream imageStream, Rectangle imageRect) => throw null;
    }
    public abstract class BaseParagraph { }
    public sealed class Paragraphs { public void Add(BaseParagraph paragraph) => throw null; }
    public class HtmlFragment : BaseParagraph { public HtmlFragment(string text) => throw null; }
    public sealed class Resources { public XImageCollection Images => throw null; public XFormCollection Forms => throw null; }
    public sealed class XImageCollection : IEnumerable<XImage>
    {
        public XImage this[int index] => throw null;              // 1-based
        public int Count => throw null;
        public IEnumerator<XImage> GetEnumerator() => throw null;
        IEnumerator IEnumerable.GetEnumerator() => throw null;
    }
    public sealed class XImage { public void Save(Stream stream, System.Drawing.Imaging.ImageFormat format) => throw null; }
    public sealed class XFormCollection : IEnumerable<XForm>
    {
        public IEnumerator<XForm> GetEnumerator() => throw null;
        IEnumerator IEnumerable.GetEnumerator() => throw null;
    }
    public sealed class XForm { public Resources Resources => throw null; }
    public sealed class FileParams { public string CheckSum => throw null; public DateTime CreationDate => throw null; public DateTime ModDate => throw null; public int Size => throw null; }
    public class FileSpecification
    {
        public FileSpecification(Stream stream, string name, string description) => throw null;
        public string Name { get; set; }
        public string UnicodeName { get; set; }
        public string Description { get; set; }
        public string MIMEType { get; set; }
        public FileParams Params { get; set; }
        public Stream Contents { get; set; }
    }
    public sealed class EmbeddedFileCollection : IEnumerable<FileSpecification>
    {
        public int Count => throw null;
        public void Add(FileSpecification file) => throw null;
        public void Delete() => throw null;
        public void Delete(string name) => throw null;
        public IEnumerator<FileSpecification> GetEnumerator() => throw null;
        IEnumerator IEnumerable.GetEnumerator() => throw null;
    }
    public enum VerticalAlignment { None, Top, Center, Bottom }
    public enum HorizontalAlignment { None, Left, Center, Right, Justify, FullJustify }
    public sealed class Color
    {
        public static Color FromRgb(System.Drawing.Color color) => throw null;
        public static Color Parse(string value) => throw null;
        public static Color Yellow => throw null;
        public System.Drawing.Color ToRgb() => throw null;
    }
    public sealed class Rectangle { public Rectangle(double llx, double lly, double urx, double ury) => throw null; }
}

// Stand-in for Aspose.Pdf (not served): the document, its pages and files, written from the callers on PDFsharp and PdfPig.
#pragma warning disable CS0067
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;

namespace Aspose.Pdf
{
    /// <summary>
    /// Imitates part of the Aspose.Pdf document model, using PDFsharp to edit and PdfPig to read
    /// text and images. A Document holds a PDFsharp document opened for modification and keeps one
    /// Page wrapper per PDFsharp page. Snapshot saves that document, reloads it and rebinds the
    /// wrappers to the reloaded pages; OpenPig, Bytes and ImportCopy all go through it, after the
    /// static BeforeSave hook has run. Touch marks the document as changed and drops the cached
    /// import copy; page access and page or attachment edits call it, so an unchanged file is saved
    /// as its original bytes. Embedded files live in the catalog's name tree, which each change
    /// rewrites. Encryption from Security is applied only to a copy made at save time.
    /// </summary>
    public class License { public void SetLicense(string licenseName) { } public bool Embedded { get; set; } }
    public class InvalidPasswordException : Exception { public InvalidPasswordException(string message) : base(message) { } }
    public enum SaveFormat { Pdf, Doc, Html }
    public class LoadOptions { }
    public class HtmlLoadOptions : LoadOptions
    {
        public HtmlLoadOptions(string basePath) { BasePath = basePath; PageInfo = new PageInfo(); }
        public string BasePath { get; }
        public PageInfo PageInfo { get; set; }
    }
    public class MarginInfo { public double Top { get; set; } = 72; public double Bottom { get; set; } = 72; public double Left { get; set; } = 72; public double Right { get; set; } = 72; }

    /// <summary>Page size and layout settings; on a page, Width/Height are the page's MediaBox, IsLandscape/Margin are kept for the layout.</summary>
    public class PageInfo
    {
        private double _width = 595, _height = 842;
        internal Page Page;
        public double Width
        {
            get { return Page == null ? _width : Page.PdfPage.MediaBox.Width; }
            set { if (Page == null) _width = value; else Page.SetPageSize(value, Height); }
        }
        public double Height
        {
            get { return Page == null ? _height : Page.PdfPage.MediaBox.Height; }
            set { if (Page == null) _height = value; else Page.SetPageSize(Width, value); }
        }
        public bool IsLandscape { get; set; }
        public MarginInfo Margin { get; set; } = new MarginInfo();
    }
    public class PageSize { public static PageSize A4 => new PageSize(); public double Width => 595; public double Height => 842; }

    public class Document : IDisposable
    {
        private PdfSharp.Pdf.PdfDocument _doc;
        private Dictionary<PdfPage, Page> _pages = new Dictionary<PdfPage, Page>();
        private PdfSharp.Pdf.PdfDocument _importCopy;
        private bool _encrypted;
        /// <summary>The file as it was read, and whether the document has been changed since: an unchanged document is saved as these bytes.</summary>
        private byte[] _source;
        private bool _changed;
        internal Facades.PdfFileSecurity.Settings Security;
        /// <summary>The file this document was opened from (null for a new one).</summary>
        internal string FileName;

        /// <summary>Set by the layout code: runs before every save (and OpenPig) so that pending paragraphs reach the pages.</summary>
        internal static Action<Document> BeforeSave;

        public Document() { _doc = new PdfSharp.Pdf.PdfDocument(); }
        public Document(string filename) : this(filename, (string)null) { }
        public Document(string filename, string password) { FileName = filename; Open(System.IO.File.ReadAllBytes(filename), password); }
        public Document(string filename, LoadOptions options)
        {
            if (!(options is HtmlLoadOptions html))
            {
                FileName = filename;
                Open(System.IO.File.ReadAllBytes(filename), null);
                return;
            }
            _doc = new PdfSharp.Pdf.PdfDocument();
            Page page = Pages.Add();
            page.SetPageSize(html.PageInfo.Width, html.PageInfo.Height);
            page.PageInfo.IsLandscape = html.PageInfo.IsLandscape;
            page.PageInfo.Margin = html.PageInfo.Margin ?? new MarginInfo();
            page.Paragraphs.Add(new HtmlFragment(System.IO.File.ReadAllText(filename)));
        }

        private void Open(byte[] bytes, string password)
        {
            _encrypted = IndexOf(bytes, Encoding.ASCII.GetBytes("/Encrypt")) >= 0;
            _source = bytes;
            try
            {
                _doc = Read(bytes, password, PdfDocumentOpenMode.Modify);
                KeepDate(_doc, Read(bytes, password, PdfDocumentOpenMode.Import));
                // The file's own encryption is kept; its user password is not known from the owner password (unless it is empty).
                if (_encrypted && password != null)
                    Security = Facades.PdfFileSecurity.Settings.Of(_doc, Opens(bytes, "") ? "" : password, password);
            }
            catch (PdfReaderException e) when (e.Message.Contains("owner password"))
            {
                // Only the user password (or none) is known: copy the pages into a new, plain document.
                PdfSharp.Pdf.PdfDocument source = Read(bytes, password, PdfDocumentOpenMode.Import);
                _doc = new PdfSharp.Pdf.PdfDocument();
                foreach (PdfPage p in source.Pages)
                    _doc.AddPage(p);
                foreach (string key in new[] { "/Title", "/Author", "/Subject", "/Keywords", "/Creator", "/Producer", "/CreationDate", "/ModDate" })
                    if (source.Info.Elements.ContainsKey(key))
                        _doc.Info.Elements[key] = source.Info.Elements[key];
                foreach (FileSpecification file in new Document { _doc = source }.EmbeddedFiles)
                    EmbeddedFiles.Add(file);
                _doc.Version = source.Version;
                Security = Facades.PdfFileSecurity.Settings.Of(source, password, null);
                _changed = false;
            }
            catch (PdfReaderException e) when (e.Message.Contains("password"))
            {
                // Opened without the password it needs: an empty document that says it is encrypted.
                if (password != null)
                    throw new InvalidPasswordException(e.Message);
                // An encrypted file opened without the password it needs gives an empty document
                // here and no exception; Aspose.Pdf throws InvalidPasswordException in that case.
                _doc = new PdfSharp.Pdf.PdfDocument();
            }
        }

        private static PdfSharp.Pdf.PdfDocument Read(byte[] bytes, string password, PdfDocumentOpenMode mode)
        {
            return password == null ? PdfReader.Open(new MemoryStream(bytes), mode) : PdfReader.Open(new MemoryStream(bytes), password, mode);
        }

        /// <summary>Whether the file opens with the given password.</summary>
        private static bool Opens(byte[] bytes, string password)
        {
            try
            {
                Read(bytes, password, PdfDocumentOpenMode.Import).Dispose();
                return true;
            }
            catch (PdfReaderException)
            {
                return false;
            }
        }

        /// <summary>PDFsharp sets /ModDate to the time it opens a file for changes: the date of the document it was read from is put back.</summary>
        private static void KeepDate(PdfSharp.Pdf.PdfDocument doc, PdfSharp.Pdf.PdfDocument from)
        {
            PdfItem date = from.Info.Elements["/ModDate"];
            if (date == null)
                doc.Info.Elements.Remove("/ModDate");
            else
                doc.Info.Elements["/ModDate"] = date;
        }

        public PageCollection Pages => new PageCollection(this);
        public EmbeddedFileCollection EmbeddedFiles => new EmbeddedFileCollection(this);
        public bool IsEncrypted => _encrypted;

        public void Save(string outputFileName)
        {
            // Bytes() first: laying out pending paragraphs changes the document.
            byte[] bytes = Bytes();
            System.IO.File.WriteAllBytes(outputFileName, _changed || _source == null ? bytes : _source);
        }

        /// <summary>
        /// For Doc and Html this stub writes only the page text. Each line is built by grouping
        /// words that share a rounded bottom coordinate, and the result is written as plain HTML
        /// paragraphs or as RTF. Aspose.Pdf instead converts the document's layout, images and
        /// formatting into a real Word file or HTML.
        /// </summary>
        public void Save(string outputFileName, SaveFormat format)
        {
            if (format == SaveFormat.Pdf)
            {
                Save(outputFileName);
                return;
            }
            // No converter: the text of the pages, as HTML or as RTF (which Word opens as .doc).
            List<List<string>> pages = PageLines();
            StringBuilder sb = new StringBuilder();
            if (format == SaveFormat.Html)
            {
                sb.Append("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"><title></title></head><body>\n");
                foreach (List<string> lines in pages)
                {
                    sb.Append("<div class=\"page\">\n");
                    foreach (string line in lines)
                        sb.Append("<p>").Append(System.Net.WebUtility.HtmlEncode(line)).Append("</p>\n");
                    sb.Append("</div>\n");
                }
                sb.Append("</body></html>\n");
            }
            else
            {
                sb.Append("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Helvetica;}}\\f0\\fs22\n");
                for (int i = 0; i < pages.Count; i++)
                {
                    if (i > 0)
                        sb.Append("\\page\n");
                    foreach (string line in pages[i])
                    {
                        foreach (char c in line)
                        {
                            if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                            else if (c > 127) sb.Append("\\u").Append((int)(short)c).Append('?');
                            else sb.Append(c);
                        }
                        sb.Append("\\par\n");
                    }
                }
                sb.Append("}\n");
            }
            System.IO.File.WriteAllText(outputFileName, sb.ToString(), new UTF8Encoding(false));
        }

        private List<List<string>> PageLines()
        {
            List<List<string>> result = new List<List<string>>();
            using (UglyToad.PdfPig.PdfDocument pig = OpenPig())
            {
                foreach (UglyToad.PdfPig.Content.Page page in pig.GetPages())
                {
                    List<string> lines = new List<string>();
                    foreach (var line in page.GetWords().GroupBy(w => Math.Round(w.BoundingBox.Bottom)).OrderByDescending(g => g.Key))
                        lines.Add(string.Join(" ", line.OrderBy(w => w.BoundingBox.Left).Select(w => w.Text)));
                    result.Add(lines);
                }
            }
            return result;
        }

        public void Decrypt() { _changed |= _encrypted; Security = null; _encrypted = false; }

        public void Dispose()
        {
            _importCopy?.Dispose();
            _doc?.Dispose();
        }

        /// <summary>The PDFsharp document behind this one (opened for modification). Do not keep it across a save: saving reloads it.</summary>
        internal PdfSharp.Pdf.PdfDocument PdfDoc { get { Touch(); return _doc; } }

        /// <summary>A PdfPig reader over the document as it stands now (for text, positions, images). Dispose it.</summary>
        internal UglyToad.PdfPig.PdfDocument OpenPig() { return UglyToad.PdfPig.PdfDocument.Open(Snapshot()); }

        /// <summary>The document as a PDF file, with the encryption set by PdfFileSecurity.</summary>
        internal byte[] Bytes()
        {
            byte[] bytes = Snapshot();
            if (Security == null || _doc.PageCount == 0)
                return bytes;
            PdfSharp.Pdf.PdfDocument copy = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify);
            KeepDate(copy, _doc);
            Security.Apply(copy);
            MemoryStream ms = new MemoryStream();
            copy.Save(ms, false);
            return ms.ToArray();
        }

        /// <summary>Saves the current state unencrypted and reloads it (a saved PDFsharp document cannot be changed any more); page objects keep their identity.</summary>
        internal byte[] Snapshot()
        {
            BeforeSave?.Invoke(this);
            if (_doc.PageCount == 0)
                return EmptyPdf();
            MemoryStream ms = new MemoryStream();
            List<PdfPage> old = _doc.Pages.Cast<PdfPage>().ToList();
            _doc.Save(ms, false);
            byte[] bytes = ms.ToArray();
            PdfSharp.Pdf.PdfDocument fresh = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Modify);
            KeepDate(fresh, _doc);
            Dictionary<PdfPage, Page> map = new Dictionary<PdfPage, Page>();
            for (int i = 0; i < old.Count; i++)
            {
                if (_pages.TryGetValue(old[i], out Page page))
                {
                    page.Rebind(fresh.Pages[i]);
                    map[fresh.Pages[i]] = page;
                }
            }
            _doc.Dispose();
            _doc = fresh;
            _pages = map;
            return bytes;
        }

        /// <summary>A copy opened in Import mode, as PDFsharp needs for copying pages into another document.</summary>
        internal PdfSharp.Pdf.PdfDocument ImportCopy()
        {
            if (_importCopy == null)
            {
                byte[] bytes = Snapshot();
                _importCopy = PdfReader.Open(new MemoryStream(bytes), PdfDocumentOpenMode.Import);
            }
            return _importCopy;
        }

        internal void Touch()
        {
            _changed = true;
            _importCopy?.Dispose();
            _importCopy = null;
        }

        internal PdfSharp.Pdf.PdfDocument Raw => _doc;

        internal Page Wrap(PdfPage pdfPage)
        {
            if (!_pages.TryGetValue(pdfPage, out Page page))
            {
                page = new Page(this, pdfPage);
                _pages[pdfPage] = page;
            }
            return page;
        }

        internal void Forget(PdfPage pdfPage) { _pages.Remove(pdfPage); }

        private static byte[] EmptyPdf()
        {
            StringBuilder sb = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            offsets.Add(sb.Length);
            sb.Append("1 0 obj\n<< /Type /Catalog /Pages 2 0 R >>\nendobj\n");
            offsets.Add(sb.Length);
            sb.Append("2 0 obj\n<< /Type /Pages /Kids [] /Count 0 >>\nendobj\n");
            int xref = sb.Length;
            sb.Append("xref\n0 3\n0000000000 65535 f \n");
            foreach (int o in offsets)
                sb.Append(o.ToString("D10")).Append(" 00000 n \n");
            sb.Append("trailer\n<< /Size 3 /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(sb.ToString());
        }

        private static int IndexOf(byte[] data, byte[] pattern)
        {
            for (int i = 0; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }
    }

    public sealed class PageCollection : IEnumerable<Page>
    {
        private readonly Document _owner;
        internal PageCollection(Document owner) { _owner = owner; }
        private PdfPages Raw => _owner.Raw.Pages;

        public Page this[int index] => _owner.Wrap(Raw[index - 1]);                // 1-based
        public int Count => Raw.Count;
        public Page Add() { _owner.Touch(); return _owner.Wrap(_owner.Raw.AddPage()); }
        public Page Add(Page page) { return InsertPages(Count + 1, new[] { page }).First(); }
        public void Add(PageCollection pages) { InsertPages(Count + 1, pages); }
        public Page Insert(int pageNumber) { _owner.Touch(); return _owner.Wrap(_owner.Raw.InsertPage(pageNumber - 1)); }
        public void Insert(int pageNumber, PageCollection pages) { InsertPages(pageNumber, pages); }
        public void Insert(int pageNumber, ICollection<Page> pages) { InsertPages(pageNumber, pages); }

        private List<Page> InsertPages(int pageNumber, IEnumerable<Page> pages)
        {
            // The source pages are taken first: a document may copy its own pages.
            List<PdfPage> sources = pages.ToList().Select(p => p.Owner.ImportCopy().Pages[p.Number - 1]).ToList();
            List<Page> added = new List<Page>();
            int at = pageNumber - 1;
            foreach (PdfPage source in sources)
                added.Add(_owner.Wrap(_owner.Raw.Pages.Insert(at++, source)));
            _owner.Touch();
            return added;
        }

        public void Delete(int index) { Delete(new[] { index }); }
        public void Delete(int[] pages)
        {
            _owner.Touch();
            foreach (int number in pages.Distinct().OrderByDescending(n => n))
            {
                PdfPage page = Raw[number - 1];
                Raw.Remove(page);
                _owner.Forget(page);
            }
        }
        public void Accept(Aspose.Pdf.Text.TextAbsorber visitor) { visitor.VisitAll(this); }
        public void Accept(Aspose.Pdf.Text.TextFragmentAbsorber visitor) { visitor.VisitAll(this); }
        public IEnumerator<Page> GetEnumerator() { return Raw.Cast<PdfPage>().Select(p => _owner.Wrap(p)).ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public sealed class Page
    {
        private PdfPage _page;
        private PageInfo _info;
        private Paragraphs _paragraphs;
        private Resources _resources;

        /// <summary>Set by the stamp code: draws a stamp on a page.</summary>
        internal static Action<Page, Stamp> StampOn;
        /// <summary>Set by the stamp code: the artifacts of a page (default: an empty collection).</summary>
        internal static Func<Page, ArtifactCollection> ArtifactsOf;

        internal Page(Document owner, PdfPage page)
        {
            Owner = owner;
            _page = page;
            PageInfo = new PageInfo();
        }

        /// <summary>The document that holds this page, and the PDFsharp page behind it (taken for changes: the images read are read again).</summary>
        internal Document Owner { get; }
        internal PdfPage PdfPage { get { Owner.Touch(); _resources = null; return _page; } }
        internal void Rebind(PdfPage page) { _page = page; }

        public int Number
        {
            get
            {
                PdfPages pages = Owner.Raw.Pages;
                for (int i = 0; i < pages.Count; i++)
                    if (pages[i] == _page)
                        return i + 1;
                return 0;
            }
        }
        public PageInfo PageInfo { get { return _info; } set { _info = value ?? new PageInfo(); _info.Page = this; } }
        public Resources Resources => _resources ?? (_resources = new Resources(this));
        public Aspose.Pdf.Annotations.AnnotationCollection Annotations => new Aspose.Pdf.Annotations.AnnotationCollection(this);
        public ArtifactCollection Artifacts => ArtifactsOf != null ? ArtifactsOf(this) : new ArtifactCollection();
        public Paragraphs Paragraphs { get { return _paragraphs ?? (_paragraphs = new Paragraphs()); } set { _paragraphs = value; } }
        public void AddStamp(Stamp stamp) { StampOn(this, stamp); }
        public void Accept(Aspose.Pdf.Text.TextAbsorber visitor) { visitor.Visit(this); }
        public void Accept(Aspose.Pdf.Text.TextFragmentAbsorber visitor) { visitor.Visit(this); }

        public void SetPageSize(double width, double height)
        {
            PdfRectangle box = PdfPage.MediaBox;
            PdfPage.MediaBox = new PdfRectangle(new XPoint(box.X1, box.Y1), new XPoint(box.X1 + width, box.Y1 + height));
            if (PdfPage.HasCropBox)
                PdfPage.CropBox = PdfPage.MediaBox;
        }

        public void AddImage(Stream imageStream, Rectangle imageRect)
        {
            if (imageStream.CanSeek)
                imageStream.Position = 0;
            _resources = null;
            PdfRectangle box = PdfPage.MediaBox;
            using (PdfSharp.Drawing.XImage image = PdfSharp.Drawing.XImage.FromStream(imageStream))
            using (XGraphics gfx = XGraphics.FromPdfPage(PdfPage, XGraphicsPdfPageOptions.Append))
                gfx.DrawImage(image, imageRect.LLX - box.X1, box.Y2 - imageRect.URY, imageRect.Width, imageRect.Height);
        }
    }

    /// <summary>The images of a page, read with PdfPig (images inside form XObjects included, so Forms is empty).</summary>
    public sealed class Resources
    {
        private readonly Page _page;
        private XImageCollection _images;
        internal Resources(Page page) { _page = page; }
        public XImageCollection Images
        {
            get
            {
                if (_images == null)
                {
                    List<XImage> list = new List<XImage>();
                    using (UglyToad.PdfPig.PdfDocument pig = _page.Owner.OpenPig())
                    {
                        foreach (UglyToad.PdfPig.Content.IPdfImage image in pig.GetPage(_page.Number).GetImages())
                        {
                            image.TryGetPng(out byte[] png);
                            list.Add(new XImage(image.RawBytes.ToArray(), png));
                        }
                    }
                    _images = new XImageCollection(list);
                }
                return _images;
            }
        }
        /// <summary>
        /// In this stub the collection is always empty, while Aspose.Pdf lists the form XObjects of
        /// the page.
        /// </summary>
        public XFormCollection Forms => new XFormCollection();
    }
    public sealed class XImageCollection : IEnumerable<XImage>
    {
        private readonly List<XImage> _items;
        internal XImageCollection(List<XImage> items) { _items = items; }
        public XImage this[int index] => _items[index - 1];              // 1-based
        public int Count => _items.Count;
        public IEnumerator<XImage> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    public sealed class XImage
    {
        private readonly byte[] _raw, _png;
        internal XImage(byte[] raw, byte[] png) { _raw = raw; _png = png; }
        internal bool IsJpeg => _raw.Length > 2 && _raw[0] == 0xFF && _raw[1] == 0xD8;

        public void Save(Stream stream, System.Drawing.Imaging.ImageFormat format)
        {
            // An image that is not JPEG and has no PNG form is written as its raw stream bytes,
            // whatever format is asked for. Aspose.Pdf encodes the image in the requested format.
            byte[] data = IsJpeg ? _raw : _png ?? _raw;
            bool same = (IsJpeg && format.Equals(System.Drawing.Imaging.ImageFormat.Jpeg)) || (!IsJpeg && _png != null && format.Equals(System.Drawing.Imaging.ImageFormat.Png));
            if (!same && (IsJpeg || _png != null))
            {
                try
                {
                    using (System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(data)))
                    {
                        MemoryStream converted = new MemoryStream();
                        image.Save(converted, format);
                        data = converted.ToArray();
                    }
                }
                catch (Exception)
                {
                    // System.Drawing unavailable: the image is written as it is (JPEG or PNG).
                }
            }
            stream.Write(data, 0, data.Length);
        }
    }
    public sealed class XFormCollection : IEnumerable<XForm>
    {
        public IEnumerator<XForm> GetEnumerator() => Enumerable.Empty<XForm>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
    /// <summary>
    /// Resources is always null here, while an Aspose.Pdf form XObject exposes its own resources.
    /// </summary>
    public sealed class XForm { public Resources Resources => null; }

    public sealed class FileParams
    {
        public string CheckSum { get; internal set; }
        public DateTime CreationDate { get; internal set; }
        public DateTime ModDate { get; internal set; }
        public int Size { get; internal set; }
    }

    public class FileSpecification
    {
        private byte[] _bytes;
        private readonly PdfDictionary _stream;

        public FileSpecification(Stream stream, string name, string description)
        {
            MemoryStream ms = new MemoryStream();
            stream.CopyTo(ms);
            _bytes = ms.ToArray();
            Name = name;
            UnicodeName = name;
            Description = description;
            DateTime created = DateTime.Now, modified = DateTime.Now;
            if (stream is FileStream fs)
            {
                created = System.IO.File.GetCreationTime(fs.Name);
                modified = System.IO.File.GetLastWriteTime(fs.Name);
            }
            Params = new FileParams { Size = _bytes.Length, CreationDate = created, ModDate = modified, CheckSum = Md5Hex(_bytes) };
        }

        /// <summary>Wraps a /Filespec dictionary of a PDF.</summary>
        internal FileSpecification(PdfDictionary spec)
        {
            Dictionary = spec;
            Name = spec.Elements.GetString("/F");
            UnicodeName = spec.Elements.ContainsKey("/UF") ? spec.Elements.GetString("/UF") : Name;
            Description = spec.Elements.ContainsKey("/Desc") ? spec.Elements.GetString("/Desc") : null;
            PdfDictionary ef = spec.Elements.GetDictionary("/EF");
            _stream = ef?.Elements.GetDictionary("/F") ?? ef?.Elements.GetDictionary("/UF");
            if (_stream == null)
                return;
            string subtype = _stream.Elements.GetName("/Subtype");
            MIMEType = string.IsNullOrEmpty(subtype) ? null : subtype.TrimStart('/').Replace("#2F", "/").Replace("#2f", "/");
            PdfDictionary p = _stream.Elements.GetDictionary("/Params");
            Params = new FileParams();
            if (p != null)
            {
                Params.Size = p.Elements.GetInteger("/Size");
                Params.CreationDate = ParseDate(p.Elements.GetString("/CreationDate"));
                Params.ModDate = ParseDate(p.Elements.GetString("/ModDate"));
                byte[] sum = Encoding.Latin1.GetBytes(p.Elements.GetString("/CheckSum") ?? "");
                Params.CheckSum = sum.Length == 0 ? null : string.Concat(sum.Select(b => b.ToString("x2")));
            }
        }

        internal PdfDictionary Dictionary { get; }
        internal byte[] Bytes => _bytes ?? (_bytes = _stream?.Stream == null ? null : _stream.Stream.UnfilteredValue);

        public string Name { get; set; }
        public string UnicodeName { get; set; }
        public string Description { get; set; }
        public string MIMEType { get; set; }
        public FileParams Params { get; set; }
        private Stream _contents;
        public Stream Contents
        {
            get { return _contents ?? (Bytes == null ? null : _contents = new MemoryStream(Bytes, false)); }
            set { _contents = value; }
        }

        /// <summary>Writes this file into the document as an /EmbeddedFile stream and a /Filespec dictionary; returns the /Filespec.</summary>
        internal PdfDictionary Write(PdfSharp.Pdf.PdfDocument doc)
        {
            byte[] bytes = Bytes ?? new byte[0];
            PdfDictionary file = new PdfDictionary(doc);
            file.Elements.SetName("/Type", "/EmbeddedFile");
            if (!string.IsNullOrEmpty(MIMEType))
                file.Elements.SetName("/Subtype", "/" + MIMEType.Replace("/", "#2F"));
            PdfDictionary p = new PdfDictionary(doc);
            p.Elements.SetInteger("/Size", bytes.Length);
            p.Elements["/CreationDate"] = new PdfString(new PdfDate(Params?.CreationDate ?? DateTime.Now).ToString());
            p.Elements["/ModDate"] = new PdfString(new PdfDate(Params?.ModDate ?? DateTime.Now).ToString());
            p.Elements["/CheckSum"] = new PdfString(Encoding.Latin1.GetString(System.Security.Cryptography.MD5.HashData(bytes)));
            file.Elements["/Params"] = p;
            file.CreateStream(bytes);
            doc.Internals.AddObject(file);
            PdfDictionary spec = new PdfDictionary(doc);
            spec.Elements.SetName("/Type", "/Filespec");
            spec.Elements["/F"] = new PdfString(Name ?? UnicodeName ?? "");
            spec.Elements["/UF"] = new PdfString(UnicodeName ?? Name ?? "", PdfStringEncoding.Unicode);
            if (Description != null)
                spec.Elements["/Desc"] = new PdfString(Description, PdfStringEncoding.Unicode);
            PdfDictionary ef = new PdfDictionary(doc);
            ef.Elements["/F"] = file.Reference;
            ef.Elements["/UF"] = file.Reference;
            spec.Elements["/EF"] = ef;
            doc.Internals.AddObject(spec);
            return spec;
        }

        private static string Md5Hex(byte[] bytes) => string.Concat(System.Security.Cryptography.MD5.HashData(bytes).Select(b => b.ToString("x2")));

        internal static DateTime ParseDate(string value)
        {
            if (string.IsNullOrEmpty(value))
                return DateTime.MinValue;
            string s = value.StartsWith("D:") ? value.Substring(2) : value;
            string digits = new string(s.TakeWhile(char.IsDigit).ToArray()).PadRight(14, '0');
            if (digits.Length < 14 || !DateTime.TryParseExact(digits.Substring(0, 14), "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None, out DateTime d))
                return DateTime.MinValue;
            return d;
        }
    }

    /// <summary>The /Root /Names /EmbeddedFiles name tree (read through /Kids, written back as one flat /Names array).</summary>
    public sealed class EmbeddedFileCollection : IEnumerable<FileSpecification>
    {
        private readonly Document _owner;
        internal EmbeddedFileCollection(Document owner) { _owner = owner; }

        private List<KeyValuePair<string, PdfItem>> Entries()
        {
            List<KeyValuePair<string, PdfItem>> list = new List<KeyValuePair<string, PdfItem>>();
            PdfDictionary names = _owner.Raw.Internals.Catalog.Elements.GetDictionary("/Names");
            Walk(names?.Elements.GetDictionary("/EmbeddedFiles"), list);
            return list;
        }

        private static void Walk(PdfDictionary node, List<KeyValuePair<string, PdfItem>> list)
        {
            if (node == null)
                return;
            PdfArray pairs = node.Elements.GetArray("/Names");
            if (pairs != null)
            {
                for (int i = 0; i + 1 < pairs.Elements.Count; i += 2)
                    list.Add(new KeyValuePair<string, PdfItem>(pairs.Elements.GetString(i), pairs.Elements[i + 1]));
            }
            PdfArray kids = node.Elements.GetArray("/Kids");
            if (kids != null)
                for (int i = 0; i < kids.Elements.Count; i++)
                    Walk(kids.Elements.GetDictionary(i), list);
        }

        private void Store(List<KeyValuePair<string, PdfItem>> entries)
        {
            _owner.Touch();
            PdfSharp.Pdf.PdfDocument doc = _owner.Raw;
            PdfDictionary names = doc.Internals.Catalog.Elements.GetDictionary("/Names");
            if (names == null)
            {
                names = new PdfDictionary(doc);
                doc.Internals.Catalog.Elements["/Names"] = names;
            }
            PdfDictionary tree = new PdfDictionary(doc);
            PdfArray array = new PdfArray(doc);
            foreach (KeyValuePair<string, PdfItem> e in entries.OrderBy(e => e.Key, StringComparer.Ordinal))
            {
                array.Elements.Add(new PdfString(e.Key));
                array.Elements.Add(e.Value);
            }
            tree.Elements["/Names"] = array;
            names.Elements["/EmbeddedFiles"] = tree;
        }

        private static FileSpecification Spec(PdfItem item)
        {
            PdfDictionary dict = (item is PdfReference r ? r.Value : item) as PdfDictionary;
            return dict == null ? null : new FileSpecification(dict);
        }

        public int Count => Entries().Count;

        public void Add(FileSpecification file)
        {
            List<KeyValuePair<string, PdfItem>> entries = Entries();
            PdfDictionary spec = file.Write(_owner.Raw);
            entries.Add(new KeyValuePair<string, PdfItem>(file.UnicodeName ?? file.Name, spec.Reference));
            Store(entries);
        }

        public void Delete() { Store(new List<KeyValuePair<string, PdfItem>>()); }

        public void Delete(string name)
        {
            Store(Entries().Where(e => e.Key != name && Spec(e.Value)?.UnicodeName != name && Spec(e.Value)?.Name != name).ToList());
        }

        /// <summary>As in the library, adding or deleting while the files are enumerated throws (each change writes a new tree).</summary>
        public IEnumerator<FileSpecification> GetEnumerator()
        {
            PdfDictionary tree = _owner.Raw.Internals.Catalog.Elements.GetDictionary("/Names")?.Elements.GetDictionary("/EmbeddedFiles");
            foreach (FileSpecification file in Entries().Select(e => Spec(e.Value)).Where(s => s != null).ToList())
            {
                yield return file;
                if (_owner.Raw.Internals.Catalog.Elements.GetDictionary("/Names")?.Elements.GetDictionary("/EmbeddedFiles") != tree)
                    throw new InvalidOperationException("Collection was modified; enumeration operation may not execute.");
            }
        }
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public enum VerticalAlignment { None, Top, Center, Bottom }
    public enum HorizontalAlignment { None, Left, Center, Right, Justify, FullJustify }

    public sealed class Color
    {
        private readonly System.Drawing.Color _color;
        private Color(System.Drawing.Color color) { _color = color; }
        public static Color FromRgb(System.Drawing.Color color) => new Color(color);
        public static Color Parse(string value) => new Color(System.Drawing.ColorTranslator.FromHtml(value.Trim()));
        public static Color Yellow => new Color(System.Drawing.Color.Yellow);
        public System.Drawing.Color ToRgb() => _color;
        internal XColor ToXColor() => XColor.FromArgb(_color.A, _color.R, _color.G, _color.B);
    }

    public sealed class Rectangle
    {
        public Rectangle(double llx, double lly, double urx, double ury) { LLX = llx; LLY = lly; URX = urx; URY = ury; }
        public double LLX { get; }
        public double LLY { get; }
        public double URX { get; }
        public double URY { get; }
        public double Width => URX - LLX;
        public double Height => URY - LLY;
        internal PdfRectangle ToPdf() => new PdfRectangle(new XPoint(LLX, LLY), new XPoint(URX, URY));
    }
}

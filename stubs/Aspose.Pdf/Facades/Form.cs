// Stand-in for Aspose.Pdf (not served): AcroForm fields read, filled and flattened with PDFsharp, written from the callers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
namespace Aspose.Pdf.Facades
{
    public enum FieldType { Text, ComboBox, ListBox, Radio, CheckBox, PushButton, MultiLineText, Barcode, InvalidNameOrType, Signature, Image, Numeric, DateTime }

    public sealed class FormFieldFacade { public System.Drawing.Rectangle Box { get; set; } public int PageNumber { get; set; } }

    public sealed class Form : IDisposable
    {
        private readonly Document document;
        private readonly string sourceFile;
        private readonly bool ownsDocument;
        private PdfDictionary helvetica;

        public Form(Aspose.Pdf.Document document)
        {
            this.document = document;
        }

        public Form(string srcFileName)
        {
            document = new Document(srcFileName);
            sourceFile = srcFileName;
            ownsDocument = true;
        }

        public string[] FieldNames => FieldTree.Walk(document.PdfDoc).Select(f => f.FullName).ToArray();

        public string GetField(string fieldName)
        {
            FieldNode node = FieldTree.Find(document.PdfDoc, fieldName);
            return node == null ? string.Empty : FieldTree.ValueText(FieldTree.Inherited(node.Field, "/V"));
        }

        public FieldType GetFieldType(string fieldName)
        {
            FieldNode node = FieldTree.Find(document.PdfDoc, fieldName);
            if (node == null)
                return FieldType.InvalidNameOrType;
            int flags = FieldTree.Flags(node.Field);
            switch (FieldTree.Kind(node.Field))
            {
                case "/Tx": return (flags & (1 << 12)) != 0 ? FieldType.MultiLineText : FieldType.Text;
                case "/Btn": return (flags & (1 << 16)) != 0 ? FieldType.PushButton : (flags & (1 << 15)) != 0 ? FieldType.Radio : FieldType.CheckBox;
                case "/Ch": return (flags & (1 << 17)) != 0 ? FieldType.ComboBox : FieldType.ListBox;
                case "/Sig": return FieldType.Signature;
                default: return FieldType.InvalidNameOrType;
            }
        }

        public FormFieldFacade GetFieldFacade(string fieldName)
        {
            FieldNode node = FieldTree.Find(document.PdfDoc, fieldName);
            FormFieldFacade facade = new FormFieldFacade();
            if (node == null || node.Widgets.Count == 0)
                return facade;
            PdfRectangle r = node.Widgets[0].Elements.GetRectangle("/Rect");
            facade.Box = new System.Drawing.Rectangle((int)Math.Round(Math.Min(r.X1, r.X2)), (int)Math.Round(Math.Min(r.Y1, r.Y2)), (int)Math.Round(r.Width), (int)Math.Round(r.Height));
            facade.PageNumber = FieldTree.PageIndexOf(document.PdfDoc, node.Widgets[0]) + 1;
            return facade;
        }

        public bool FillField(string fieldName, string fieldValue)
        {
            PdfDocument pdf = document.PdfDoc;
            FieldNode node = FieldTree.Find(pdf, fieldName);
            if (node == null)
                return false;
            fieldValue = fieldValue ?? string.Empty;
            if (FieldTree.Kind(node.Field) == "/Btn")
            {
                string on = null;
                foreach (PdfDictionary widget in node.Widgets)
                {
                    List<string> states = FieldTree.OnStates(widget);
                    string state = states.FirstOrDefault(s => string.Equals(s.TrimStart('/'), fieldValue, StringComparison.OrdinalIgnoreCase));
                    if (state == null && states.Count > 0 && Regex.IsMatch(fieldValue, "^(yes|on|true|1|checked)$", RegexOptions.IgnoreCase) && on == null)
                        state = states[0];
                    on = on ?? state;
                    widget.Elements["/AS"] = new PdfName(state ?? "/Off");
                }
                node.Field.Elements["/V"] = new PdfName(on ?? "/Off");
                return true;
            }
            node.Field.Elements["/V"] = new PdfString(fieldValue);
            foreach (PdfDictionary widget in node.Widgets)
                WriteAppearance(pdf, widget, fieldValue, FieldTree.FontSize(node.Field));
            return true;
        }

        public void FlattenAllFields()
        {
            foreach (FieldNode node in FieldTree.Walk(document.PdfDoc))
                Flatten(node);
        }

        public void FlattenField(string fieldName)
        {
            FieldNode node = FieldTree.Find(document.PdfDoc, fieldName);
            if (node != null)
                Flatten(node);
        }

        public void Save()
        {
            document.Save(sourceFile);
        }

        public void Save(string destFile)
        {
            document.Save(destFile);
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (ownsDocument)
                document.Dispose();
        }

        /// <summary>Draws the field's value as page content at each widget's box, then removes the field and its widgets.</summary>
        private void Flatten(FieldNode node)
        {
            // Flattening here draws the value as plain Helvetica text, with an X for any button
            // whose value is not Off, and ignores each widget's /AP appearance. Aspose flattens a
            // field into the page using the field's own appearance.
            PdfDocument pdf = document.PdfDoc;
            string kind = FieldTree.Kind(node.Field);
            string value = FieldTree.ValueText(FieldTree.Inherited(node.Field, "/V"));
            if (kind == "/Btn")
                value = value.Length > 0 && value != "Off" ? "X" : string.Empty;
            else if (kind == "/Sig")
                value = string.Empty;
            foreach (PdfDictionary widget in node.Widgets)
            {
                int index = FieldTree.PageIndexOf(pdf, widget);
                if (index < 0)
                    continue;
                PdfPage page = pdf.Pages[index];
                if (value.Length > 0)
                {
                    FontSource.Ensure();
                    PdfRectangle r = widget.Elements.GetRectangle("/Rect");
                    PdfRectangle box = page.MediaBox;
                    double size = FieldTree.FontSize(node.Field);
                    if (size <= 0)
                        size = Math.Max(4, Math.Min(12, r.Height * 0.7));
                    using (XGraphics gfx = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
                    {
                        XRect rect = new XRect(Math.Min(r.X1, r.X2) - box.X1 + 2, box.Y2 - Math.Max(r.Y1, r.Y2), Math.Max(1, r.Width - 4), r.Height);
                        gfx.DrawString(value, new XFont("Helvetica", size), XBrushes.Black, rect, XStringFormats.CenterLeft);
                    }
                }
                FieldTree.RemoveFrom(page.Elements.GetArray("/Annots"), widget);
            }
            FieldTree.Remove(pdf, node.Field);
        }

        /// <summary>A plain /AP /N stream: the value in Helvetica, left-aligned and centred vertically.</summary>
        private void WriteAppearance(PdfDocument pdf, PdfDictionary widget, string text, double fontSize)
        {
            PdfRectangle r = widget.Elements.GetRectangle("/Rect");
            // The appearance written here always uses Helvetica, left-aligned, with any character
            // above code 255 shown as ?. It ignores the font and alignment the field asks for,
            // unlike Aspose, which draws the value with the field's own font and alignment.
            double size = fontSize > 0 ? fontSize : Math.Max(4, Math.Min(12, r.Height * 0.7));
            if (helvetica == null)
            {
                helvetica = new PdfDictionary(pdf);
                helvetica.Elements["/Type"] = new PdfName("/Font");
                helvetica.Elements["/Subtype"] = new PdfName("/Type1");
                helvetica.Elements["/BaseFont"] = new PdfName("/Helvetica");
                helvetica.Elements["/Encoding"] = new PdfName("/WinAnsiEncoding");
                pdf.Internals.AddObject(helvetica);
            }
            StringBuilder escaped = new StringBuilder();
            foreach (char c in text)
                escaped.Append(c == '(' || c == ')' || c == '\\' ? "\\" + c : c > 255 ? "?" : c.ToString());
            string content = string.Format(CultureInfo.InvariantCulture, "/Tx BMC q BT /Helv {0:0.##} Tf 0 g 2 {1:0.##} Td ({2}) Tj ET Q EMC", size, (r.Height - size) / 2 + size * 0.22, escaped);
            PdfDictionary resources = new PdfDictionary(pdf);
            PdfDictionary fonts = new PdfDictionary(pdf);
            fonts.Elements["/Helv"] = helvetica.Reference;
            resources.Elements["/Font"] = fonts;
            PdfDictionary stream = new PdfDictionary(pdf);
            stream.Elements["/Type"] = new PdfName("/XObject");
            stream.Elements["/Subtype"] = new PdfName("/Form");
            stream.Elements["/BBox"] = new PdfRectangle(new XPoint(0, 0), new XPoint(r.Width, r.Height));
            stream.Elements["/Resources"] = resources;
            stream.CreateStream(Encoding.Latin1.GetBytes(content));
            pdf.Internals.AddObject(stream);
            PdfDictionary ap = new PdfDictionary(pdf);
            ap.Elements["/N"] = stream.Reference;
            widget.Elements["/AP"] = ap;
        }
    }

    /// <summary>A terminal field: its full name, its dictionary and its widget annotations.</summary>
    internal sealed class FieldNode
    {
        internal string FullName;
        internal PdfDictionary Field;
        internal List<PdfDictionary> Widgets = new List<PdfDictionary>();
    }

    /// <summary>Walks /AcroForm /Fields by hand (full names, inherited entries, pages of widgets).</summary>
    internal static class FieldTree
    {
        internal static List<FieldNode> Walk(PdfDocument pdf)
        {
            List<FieldNode> result = new List<FieldNode>();
            PdfDictionary acro = pdf.Internals.Catalog.Elements.GetDictionary("/AcroForm");
            PdfArray fields = acro?.Elements.GetArray("/Fields");
            if (fields != null)
                Walk(fields, null, result);
            return result;
        }

        private static void Walk(PdfArray fields, string prefix, List<FieldNode> result)
        {
            for (int i = 0; i < fields.Elements.Count; i++)
            {
                if (!(Resolve(fields.Elements[i]) is PdfDictionary field))
                    continue;
                string partial = field.Elements.GetString("/T");
                string name = prefix == null ? partial : partial.Length == 0 ? prefix : prefix + "." + partial;
                PdfArray kids = field.Elements.GetArray("/Kids");
                List<PdfDictionary> children = kids == null ? new List<PdfDictionary>() : kids.Elements.Select(Resolve).OfType<PdfDictionary>().ToList();
                if (children.Any(k => k.Elements.ContainsKey("/T")))
                {
                    Walk(kids, name, result);
                    continue;
                }
                FieldNode node = new FieldNode { FullName = name, Field = field };
                if (children.Count > 0)
                    node.Widgets.AddRange(children);
                else if (field.Elements.ContainsKey("/Rect"))
                    node.Widgets.Add(field);
                result.Add(node);
            }
        }

        internal static FieldNode Find(PdfDocument pdf, string fullName)
        {
            return Walk(pdf).FirstOrDefault(f => f.FullName == fullName);
        }

        internal static PdfItem Resolve(PdfItem item)
        {
            return item is PdfReference reference ? reference.Value : item;
        }

        internal static bool Same(PdfItem a, PdfItem b)
        {
            PdfObject x = Resolve(a) as PdfObject, y = Resolve(b) as PdfObject;
            if (x == null || y == null)
                return false;
            return ReferenceEquals(x, y) || (x.Reference != null && x.Reference == y.Reference);
        }

        internal static PdfItem Inherited(PdfDictionary field, string key)
        {
            for (PdfDictionary d = field; d != null; d = d.Elements.GetDictionary("/Parent"))
            {
                if (d.Elements.ContainsKey(key))
                    return Resolve(d.Elements[key]);
            }
            return null;
        }

        internal static string Kind(PdfDictionary field)
        {
            return (Inherited(field, "/FT") as PdfName)?.Value;
        }

        internal static int Flags(PdfDictionary field)
        {
            return Inherited(field, "/Ff") is PdfInteger flags ? flags.Value : 0;
        }

        internal static double FontSize(PdfDictionary field)
        {
            Match m = Regex.Match((Inherited(field, "/DA") as PdfString)?.Value ?? string.Empty, @"([\d.]+)\s+Tf");
            return m.Success ? double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) : 0;
        }

        internal static string ValueText(PdfItem value)
        {
            switch (value)
            {
                case null: return string.Empty;
                case PdfString s: return s.Value;
                case PdfName n: return n.Value.TrimStart('/');
                case PdfArray a: return string.Join(",", a.Elements.Select(e => ValueText(Resolve(e))));
                default: return value.ToString();
            }
        }

        internal static List<string> OnStates(PdfDictionary widget)
        {
            PdfDictionary normal = widget.Elements.GetDictionary("/AP")?.Elements.GetDictionary("/N");
            return normal == null ? new List<string>() : normal.Elements.Keys.Where(k => k != "/Off").ToList();
        }

        internal static int PageIndexOf(PdfDocument pdf, PdfDictionary widget)
        {
            for (int i = 0; i < pdf.PageCount; i++)
            {
                PdfArray annots = pdf.Pages[i].Elements.GetArray("/Annots");
                if (annots != null && annots.Elements.Any(a => Same(a, widget)))
                    return i;
            }
            PdfDictionary page = widget.Elements.GetDictionary("/P");
            for (int i = 0; page != null && i < pdf.PageCount; i++)
            {
                if (Same(pdf.Pages[i], page))
                    return i;
            }
            return -1;
        }

        internal static void RemoveFrom(PdfArray array, PdfDictionary item)
        {
            for (int i = array == null ? -1 : array.Elements.Count - 1; i >= 0; i--)
            {
                if (Same(array.Elements[i], item))
                    array.Elements.RemoveAt(i);
            }
        }

        /// <summary>Removes the field from its parent's /Kids (or /AcroForm /Fields), and parents left with no kids.</summary>
        internal static void Remove(PdfDocument pdf, PdfDictionary field)
        {
            PdfDictionary parent = field.Elements.GetDictionary("/Parent");
            if (parent == null)
            {
                RemoveFrom(pdf.Internals.Catalog.Elements.GetDictionary("/AcroForm")?.Elements.GetArray("/Fields"), field);
                return;
            }
            PdfArray kids = parent.Elements.GetArray("/Kids");
            RemoveFrom(kids, field);
            if (kids == null || kids.Elements.Count == 0)
                Remove(pdf, parent);
        }
    }
}

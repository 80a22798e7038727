// Stand-in for Aspose.Pdf (not served): signing with PDFsharp's DigitalSignatureHandler, reading and checking signatures by hand.
using System;
using System.Collections.Generic;
using System.Formats.Asn1;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Annotations;
using PdfSharp.Pdf.Signatures;
namespace Aspose.Pdf.Facades
{
    /// <summary>
    /// Sign only stores the signing step, and Save runs it with PDFsharp's DigitalSignatureHandler
    /// just before writing, so only the last Sign before a Save takes effect. The readers look up
    /// signature fields by full name and read their /V dictionary. VerifySignature, GetSignerName,
    /// CoversWholeDocument and GetRevision work on the bytes the document was loaded from, so they
    /// see the signatures as they were in that file and not changes made since.
    /// </summary>
    public sealed class PdfFileSignature : IDisposable
    {
        private readonly Document document;
        private Action<PdfDocument> pendingSign;

        public PdfFileSignature(Aspose.Pdf.Document document)
        {
            this.document = document;
        }

        /// <summary>Path of an image drawn as the visible signature's appearance.</summary>
        public string SignatureAppearance { get; set; }

        /// <summary>Signs when Save is called; annotRect is in PDF points (lower-left origin).</summary>
        public void Sign(int page, string sigReason, string sigContact, string sigLocation, bool visible, System.Drawing.Rectangle annotRect, Aspose.Pdf.Forms.Signature sig)
        {
            string signer = sig.Certificate.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false);
            pendingSign = pdf => DigitalSignatureHandler.ForDocument(pdf, sig.CreateSigner(), new DigitalSignatureOptions
            {
                Reason = sigReason,
                ContactInfo = sigContact,
                Location = sigLocation,
                PageIndex = Math.Max(0, page - 1),
                Rectangle = visible ? new XRect(annotRect.X, annotRect.Y, annotRect.Width, annotRect.Height) : new XRect(0, 0, 1, 1),
                AppearanceHandler = new Appearance(pdf, visible, SignatureAppearance, signer, sigReason, sigLocation, sigContact)
            });
        }

        public List<string> GetSignNames()
        {
            return Signatures().Select(f => f.FullName).ToList();
        }

        /// <summary>Checks the CMS in /Contents against the bytes that /ByteRange names in the file as loaded.</summary>
        public bool VerifySignature(string signName)
        {
            PdfDictionary v = Value(signName);
            byte[] file = SourceBytes();
            if (v == null || file == null)
                return false;
            try
            {
                int[] range = ByteRange(v);
                byte[] signedBytes = new byte[range[1] + range[3]];
                Array.Copy(file, range[0], signedBytes, 0, range[1]);
                Array.Copy(file, range[2], signedBytes, range[1], range[3]);
                SignedCms cms = new SignedCms(new ContentInfo(signedBytes), true);
                cms.Decode(Cms(file, range));
                cms.CheckSignature(true);
                return true;
            }
            catch (CryptographicException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public string GetReason(string signName) => Value(signName)?.Elements.GetString("/Reason");

        public string GetLocation(string signName) => Value(signName)?.Elements.GetString("/Location");

        public string GetContactInfo(string signName) => Value(signName)?.Elements.GetString("/ContactInfo");

        public DateTime GetDateTime(string signName)
        {
            string m = Value(signName)?.Elements.GetString("/M") ?? string.Empty;
            string digits = new string(m.SkipWhile(c => !char.IsDigit(c)).TakeWhile(char.IsDigit).ToArray()).PadRight(14, '0');
            return DateTime.TryParseExact(digits.Substring(0, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date) ? date : DateTime.MinValue;
        }

        /// <summary>The /Name entry, else the common name of the certificate in the CMS.</summary>
        public string GetSignerName(string signName)
        {
            PdfDictionary v = Value(signName);
            string name = v?.Elements.GetString("/Name");
            byte[] file = SourceBytes();
            if (!string.IsNullOrEmpty(name) || v == null || file == null)
                return name;
            try
            {
                SignedCms cms = new SignedCms();
                cms.Decode(Cms(file, ByteRange(v)));
                return cms.SignerInfos[0].Certificate?.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false);
            }
            catch (CryptographicException)
            {
                return name;
            }
        }


        public bool CoversWholeDocument(string signName)
        {
            PdfDictionary v = Value(signName);
            byte[] file = SourceBytes();
            if (v == null || file == null)
                return false;
            int[] range = ByteRange(v);
            return range[0] == 0 && range[2] + range[3] == file.Length;
        }

        /// <summary>The revision that the signature closes: the count of %%EOF marks up to the end of its byte range.</summary>
        public int GetRevision(string signName)
        {
            PdfDictionary v = Value(signName);
            byte[] file = SourceBytes();
            if (v == null || file == null)
                return 0;
            int[] range = ByteRange(v);
            string text = Encoding.Latin1.GetString(file, 0, Math.Min(file.Length, range[2] + range[3]));
            int count = 0;
            for (int i = text.IndexOf("%%EOF", StringComparison.Ordinal); i >= 0; i = text.IndexOf("%%EOF", i + 5, StringComparison.Ordinal))
                count++;
            return Math.Max(1, count);
        }

        /// <summary>Removes the signature field and its widgets.</summary>
        public void RemoveSignature(string signName)
        {
            FieldNode node = Signatures().FirstOrDefault(f => f.FullName == signName);
            if (node == null)
                return;
            PdfDocument pdf = document.PdfDoc;
            foreach (PdfDictionary widget in node.Widgets)
            {
                int index = FieldTree.PageIndexOf(pdf, widget);
                if (index >= 0)
                    FieldTree.RemoveFrom(pdf.Pages[index].Elements.GetArray("/Annots"), widget);
            }
            FieldTree.Remove(pdf, node.Field);
        }

        public void Save(string destFile)
        {
            pendingSign?.Invoke(document.PdfDoc);
            pendingSign = null;
            document.Save(destFile);
        }

        /// <summary>
        /// Close and Dispose do nothing in this stub, whereas the library's versions release the
        /// facade's resources; the Document passed in stays open and usable.
        /// </summary>
        public void Close()
        {
        }

        public void Dispose()
        {
        }

        private IEnumerable<FieldNode> Signatures()
        {
            return FieldTree.Walk(document.Raw).Where(f => FieldTree.Kind(f.Field) == "/Sig" && FieldTree.Inherited(f.Field, "/V") is PdfDictionary);
        }

        private PdfDictionary Value(string signName)
        {
            FieldNode node = Signatures().FirstOrDefault(f => f.FullName == signName);
            return node == null ? null : FieldTree.Inherited(node.Field, "/V") as PdfDictionary;
        }

        /// <summary>The bytes the PDFsharp document was read from (signatures are checked against them): the stream that its lexer keeps.</summary>
        private byte[] SourceBytes()
        {
            PdfDocument pdf = document.Raw;
            object lexer = typeof(PdfDocument).GetField("_lexer", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(pdf);
            if (lexer?.GetType().GetField("_pdfStream", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(lexer) is MemoryStream stream)
                return stream.ToArray();
            return !string.IsNullOrEmpty(pdf.FullPath) && System.IO.File.Exists(pdf.FullPath) ? System.IO.File.ReadAllBytes(pdf.FullPath) : null;
        }

        private static int[] ByteRange(PdfDictionary v)
        {
            PdfArray array = v.Elements.GetArray("/ByteRange");
            return array.Elements.Select(e => ((PdfInteger)FieldTree.Resolve(e)).Value).ToArray();
        }

        /// <summary>The DER of the CMS: the hex string in the gap of the byte range, without its zero padding.</summary>
        private static byte[] Cms(byte[] file, int[] range)
        {
            string hex = Encoding.ASCII.GetString(file, range[0] + range[1], range[2] - range[0] - range[1]).Trim('<', '>', ' ', '\r', '\n');
            byte[] data = Convert.FromHexString(hex);
            AsnDecoder.ReadEncodedValue(data, AsnEncodingRules.BER, out _, out _, out int length);
            return data.Take(length).ToArray();
        }

        /// <summary>The visible signature, drawn in the widget's own box (rect gives its place on the page): the image when one is given, else the signer, date, reason and location.
        /// PDFsharp writes no /ContactInfo, so it is added here, where the signature dictionary exists and is not yet written.</summary>
        private sealed class Appearance : IAnnotationAppearanceHandler
        {
            private readonly PdfDocument pdf;
            private readonly bool visible;
            private readonly string image, signer, reason, location, contact;

            internal Appearance(PdfDocument pdf, bool visible, string image, string signer, string reason, string location, string contact)
            {
                this.pdf = pdf;
                this.visible = visible;
                this.image = image;
                this.signer = signer;
                this.reason = reason;
                this.location = location;
                this.contact = contact;
            }

            public void DrawAppearance(XGraphics gfx, XRect rect)
            {
                foreach (PdfSignature2 v in pdf.Internals.GetAllObjects().OfType<PdfSignature2>())
                    v.Elements.SetString("/ContactInfo", contact ?? string.Empty);
                if (!visible)
                    return;
                if (!string.IsNullOrEmpty(image) && System.IO.File.Exists(image))
                {
                    using (PdfSharp.Drawing.XImage picture = PdfSharp.Drawing.XImage.FromFile(image))
                    {
                        double scale = Math.Min(rect.Width / picture.PointWidth, rect.Height / picture.PointHeight);
                        gfx.DrawImage(picture, 0, 0, picture.PointWidth * scale, picture.PointHeight * scale);
                    }
                    return;
                }
                FontSource.Ensure();
                string[] lines = { "Digitally signed by " + signer, "Date: " + DateTime.Now.ToString("yyyy.MM.dd HH:mm:ss"), "Reason: " + reason, "Location: " + location };
                double size = Math.Max(4, Math.Min(10, rect.Height / (lines.Length * 1.3)));
                XFont font = new XFont("Helvetica", size);
                for (int i = 0; i < lines.Length; i++)
                    gfx.DrawString(lines[i], font, XBrushes.Black, new XPoint(2, size * 1.3 * (i + 1)));
            }
        }
    }
}

// Stand-in for Aspose.Pdf (not served): document information and encryption, written from the callers on PDFsharp.
using System;
using PdfSharp.Pdf;

namespace Aspose.Pdf.Facades
{
    public sealed class PdfFileInfo
    {
        private readonly Aspose.Pdf.Document _document;
        public PdfFileInfo(Aspose.Pdf.Document document) { _document = document; }
        private string Info(string key)
        {
            PdfItem item = _document.Raw.Info.Elements[key];
            if (item is PdfSharp.Pdf.Advanced.PdfReference r)
                item = r.Value;
            return item is PdfString s ? s.Value : item?.ToString();
        }
        public string Title => Info("/Title");
        public string Author => Info("/Author");
        public string Subject => Info("/Subject");
        public string Keywords => Info("/Keywords");
        /// <summary>The raw PDF date strings ("D:YYYYMMDDHHmmSS…").</summary>
        public string CreationDate => Info("/CreationDate");
        public string ModDate => Info("/ModDate");
        public string Creator => Info("/Creator");
        public string Producer => Info("/Producer");
        public int NumberOfPages => _document.Raw.PageCount;
        /// <summary>
        /// Always true in this stub, even for input that is not a PDF. Aspose reports whether the
        /// input really is a valid PDF file.
        /// </summary>
        public bool IsPdfFile => true;
        public bool IsEncrypted => _document.IsEncrypted;
        public string GetPdfVersion() { int v = _document.Raw.Version; return (v / 10) + "." + (v % 10); }
    }

    public sealed class DocumentPrivilege
    {
        public static DocumentPrivilege ForbidAll => new DocumentPrivilege();
        public int PrintAllowLevel { get; set; } public int ChangeAllowLevel { get; set; } public int CopyAllowLevel { get; set; }
    }
    public enum KeySize { x40, x128, x256 }
    public enum Algorithm { RC4, AES }

    public sealed class PdfFileSecurity : IDisposable
    {
        private readonly Aspose.Pdf.Document _document;
        public PdfFileSecurity(Aspose.Pdf.Document document) { _document = document; }

        /// <summary>Keeps the encryption on the document; it is applied whenever the document is saved.</summary>
        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher)
        {
            _document.Security = new Settings { User = userPassword ?? "", Owner = ownerPassword, Privilege = privilege, KeySize = keySize, Algorithm = cipher };
            _document.Touch();
            return true;
        }
        public void Save(string destFile) { _document.Save(destFile); }
        public void Dispose() { }

        internal sealed class Settings
        {
            public string User, Owner;
            public DocumentPrivilege Privilege;
            public KeySize KeySize;
            public Algorithm Algorithm;
            /// <summary>The /P bits of a file's own encryption (null: the permissions come from Privilege).</summary>
            public int? Permissions;

            /// <summary>The encryption of an opened file (its /Encrypt dictionary), with the passwords known.</summary>
            internal static Settings Of(PdfSharp.Pdf.PdfDocument doc, string user, string owner)
            {
                PdfDictionary.DictionaryElements e = doc.SecurityHandler.Elements;
                int v = e.GetInteger("/V");
                string cfm = e.GetDictionary("/CF")?.Elements.GetDictionary("/StdCF")?.Elements.GetName("/CFM");
                // /P is written signed, or unsigned (a long integer): the same 32 bits.
                return new Settings
                {
                    User = user ?? "", Owner = owner, Permissions = e["/P"] is PdfLongInteger p ? (int)p.Value : e.GetInteger("/P"),
                    Algorithm = v == 5 || cfm == "/AESV2" ? Algorithm.AES : Algorithm.RC4,
                    KeySize = v == 5 ? KeySize.x256 : v == 1 ? KeySize.x40 : KeySize.x128
                };
            }

            internal void Apply(PdfSharp.Pdf.PdfDocument doc)
            {
                var s = doc.SecuritySettings;
                s.UserPassword = User;
                // No owner password given: a random one, so that the permissions hold.
                s.OwnerPassword = string.IsNullOrEmpty(Owner) ? Guid.NewGuid().ToString("N") : Owner;
                if (Algorithm == Algorithm.AES)
                {
                    if (KeySize == KeySize.x256) doc.SecurityHandler.SetEncryptionToV5();
                    else doc.SecurityHandler.SetEncryptionToV4UsingAES();
                }
                else if (KeySize == KeySize.x40) doc.SecurityHandler.SetEncryptionToV1();
                else doc.SecurityHandler.SetEncryptionToV2With128Bits();
                if (Permissions is int bits)
                {
                    s.PermitPrint = (bits & 4) != 0;
                    s.PermitModifyDocument = (bits & 8) != 0;
                    s.PermitExtractContent = (bits & 16) != 0;
                    s.PermitAnnotations = (bits & 32) != 0;
                    s.PermitFormsFill = (bits & 256) != 0;
                    s.PermitAssembleDocument = (bits & 1024) != 0;
                    s.PermitFullQualityPrint = (bits & 2048) != 0;
                    return;
                }
                DocumentPrivilege p = Privilege ?? new DocumentPrivilege();
                s.PermitPrint = p.PrintAllowLevel >= 1;
                s.PermitFullQualityPrint = p.PrintAllowLevel >= 2;
                s.PermitAssembleDocument = p.ChangeAllowLevel == 1;
                s.PermitFormsFill = p.ChangeAllowLevel >= 2;
                s.PermitAnnotations = p.ChangeAllowLevel >= 3;
                s.PermitModifyDocument = p.ChangeAllowLevel >= 4;
                s.PermitExtractContent = p.CopyAllowLevel >= 2;
            }
        }
    }
}

// Stand-in for Aspose.Pdf (not served): only the members that the plug-in calls, written from its callers.
#pragma warning disable CS0067
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
namespace Aspose.Pdf.Facades
{
    public sealed class PdfFileInfo
    {
        public PdfFileInfo(Aspose.Pdf.Document document) => throw null;
        public string Title => throw null; public string Author => throw null; public string Subject => throw null; public string Keywords => throw null;
        public string CreationDate => throw null; public string ModDate => throw null; public string Creator => throw null; public string Producer => throw null;
        public int NumberOfPages => throw null; public bool IsPdfFile => throw null; public bool IsEncrypted => throw null;
        public string GetPdfVersion() => throw null;
    }
    public sealed class DocumentPrivilege
    {
        public static DocumentPrivilege ForbidAll => throw null;
        public int PrintAllowLevel { get; set; } public int ChangeAllowLevel { get; set; } public int CopyAllowLevel { get; set; }
    }
    public enum KeySize { x40, x128, x256 }
    public enum Algorithm { RC4, AES }
    public sealed class PdfFileSecurity : IDisposable
    {
        public PdfFileSecurity(Aspose.Pdf.Document document) => throw null;
        public bool EncryptFile(string userPassword, string ownerPassword, DocumentPrivilege privilege, KeySize keySize, Algorithm cipher) => throw null;
        public void Save(string destFile) => throw null;
        public void Dispose() => throw null;
    }
}

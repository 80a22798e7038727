// Stand-in for Aspose.Pdf (not served): only the members that the plug-in calls, written from its callers.
#pragma warning disable CS0067
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
namespace Aspose.Pdf.Facades
{
    public sealed class PdfFileSignature : IDisposable
    {
        public PdfFileSignature(Aspose.Pdf.Document document) => throw null;
        public string SignatureAppearance { get; set; }
        public void Sign(int page, string sigReason, string sigContact, string sigLocation, bool visible, System.Drawing.Rectangle annotRect, Aspose.Pdf.Forms.Signature sig) => throw null;
        public List<string> GetSignNames() => throw null;
        public bool VerifySignature(string signName) => throw null;
        public string GetReason(string signName) => throw null;
        public string GetLocation(string signName) => throw null;
        public DateTime GetDateTime(string signName) => throw null;
        public string GetSignerName(string signName) => throw null;
        public string GetContactInfo(string signName) => throw null;
        public bool IsCoversWholeDocument(string signName) => throw null;   // old name
        public bool CoversWholeDocument(string signName) => throw null;     // new name
        public int GetRevision(string signName) => throw null;
        public void RemoveSignature(string signName) => throw null;
        public void Save(string destFile) => throw null;
        public void Close() => throw null;
        public void Dispose() => throw null;
    }
}

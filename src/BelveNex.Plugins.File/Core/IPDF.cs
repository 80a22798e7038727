/*
 * Contract for a PDF handler: session methods, page and attachment edits, stamping, text search
 * and replace, form fields, signatures and encryption. Many operations take a single construct
 * object; six return DataSet results and two return strings.
 */
using System.Collections.Generic;
using BelveNex.Plugins.Types;

namespace BelveNex.Plugins.File.Core
{
    using BelveNex.Plugins.File.Constructs;
    using BelveNex.Plugins.File.Actions;

    public interface IPDF
    {
        void CreateSession();
        /// <summary>
        /// EndSession and Save share PDFClosingContruct as their input.
        /// </summary>
        void EndSession(PDFClosingContruct PDFClosingContruct);
        void Save(PDFClosingContruct PDFClosingContruct);
        void AddAttachments(List<string > FileList, string Description);
        void DeleteAttachments(AttachmentType AttachmentType, string  File);
        void ExtractAttachments(string  Folder, AttachmentType AttachmentType, string  File);
        void DeltePages(List<int> PageNo);
        void Merge(string file, string password);
        void Stamp(StampContruct stampContruct);
        void AddHeaderFooter(HeaderFooterContruct hfConstruct);
        void Extract(ExtractConstruct extractConstruct);
        string ExtractString(ExtractConstruct extractConstruct);
        string GetFieldValue(string fieldName);
        DataSet SearchText(string searchText, bool regex, List<int> PageNo, bool allPage);
        void ReplaceText(ReplaceTextConstruct replaceTextConstruct);
        /// <summary>
        /// Split and Insert both take a SplitContruct.
        /// </summary>
        void Split(SplitContruct splitConstruct);
        void Insert(SplitContruct insertConstruct);
        /// <summary>
        /// Getting, flattening and filling AcroForm fields all take the same AcroFormContruct type.
        /// </summary>
        DataSet GetAcroFormFieldInfo(AcroFormContruct acroConstruct);
        void FlattenAcroFormFieldInfo(AcroFormContruct acroConstruct);
        void Sign(SignatureConstruct signConstruct);
        void FillAcroFormField(AcroFormContruct acroConstruct);
        /// <summary>
        /// Verify takes a signature name; GetSignature, GetPDFInfo and GetAttachmentsInfo take no
        /// arguments.
        /// </summary>
        DataSet Verify(string SignatureName);
        DataSet GetSignature(); 
        DataSet GetPDFInfo(); 
        DataSet GetAttachmentsInfo();
        void RemoveSignature(string signatureName);
        void Decrypt();
        void Encrypt(EncryptionConstruct encryptConstruct);

    }
}

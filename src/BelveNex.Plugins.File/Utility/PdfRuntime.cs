/*
 * Runs one PDF step through a PdfClient and keeps sessions in the runtime context by name. Run
 * first handles the create session, end session, create PDF and save steps and returns. Any other
 * step is treated as a SessionExistingFileBinder: it borrows the named session's client or opens
 * its own from the step's file, then hands the client to RunStep, which picks one PdfClient call
 * by the binder's type. A step that owns its client saves it unless it is a reader, and always
 * disposes it. Results for later steps go into the context as variables or datasets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Constructs;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Utility
{
    /// <summary>
    /// Runs a PDF step through PdfClient: a session made by create_session is kept in the context under its name;
    /// a step without a session opens its file, runs, and saves as its binder says.
    /// </summary>
    public static class PdfRuntime
    {
        #region Methods
        /// <summary>
        /// A binder that matches none of the four early cases and is not a
        /// SessionExistingFileBinder fails with InvalidCastException at the cast further down, not
        /// with ActionNotSupportedException.
        /// </summary>
        public static void Run(GenericBinder binder, IRuntimeContext context)
        {
            CreateSessionBinder create = binder as CreateSessionBinder;
            if (create != null)
            {
                // A new file takes its path from NEWPDF and any other session type from the
                // existing PDF; only the getter for the chosen one is called.
                string pdf = create.PDFSessionType == PDFSessionType.NewFile ? create.RNewPDF : create.RExistingPDF;
                // A new file is refused over an existing one unless PDFExist is set; a session on
                // an existing file has no such check.
                if (create.PDFSessionType == PDFSessionType.NewFile && System.IO.File.Exists(pdf) && !create.PDFExist)
                    throw new ActivityException(PDFError.FileAlreadyExist, R.ErrorFileAlreadyExist);
                PdfClient session = new PdfClient();
                session.CreateSession(new PDFConfigContruct { PDFSessionType = create.PDFSessionType, PDF = pdf, Password = create.Password });
                context.SetSession(create.SessionName, session);
                return;
            }
            EndSessionBinder end = binder as EndSessionBinder;
            if (end != null)
            {
                // The session is ended with its save mode and destination before it is removed, so
                // if EndSession throws, the session stays in the context.
                PdfClient session = (PdfClient)context.GetSession(end.SessionName);
                session.EndSession(new PDFClosingContruct { PDFEndSessionSave = end.PDFEndSessionSave, PDF = end.PDFDestination });
                context.RemoveSession(end.SessionName);
                return;
            }
            CreateBinder createPdf = binder as CreateBinder;
            if (createPdf != null)
            {
                // Only the input that belongs to ConvertFrom is read: the text for Text and
                // HTMLText, the source path for File and HTMLFile, and the other stays null so its
                // getter is not called. Size is read only when IsSetFont is set. The construct's
                // Top, Right and Bottom come from the binder's center margin, width and height.
                new PdfUtility().CreatePdfFrom(new CreatePDFConstruct
                {
                    ConvertFrom = createPdf.ConvertFrom,
                    Text = createPdf.ConvertFrom == ConvertFrom.Text || createPdf.ConvertFrom == ConvertFrom.HTMLText ? createPdf.RPDFText : null,
                    Source = createPdf.ConvertFrom == ConvertFrom.File || createPdf.ConvertFrom == ConvertFrom.HTMLFile ? createPdf.RPDFSource : null,
                    Destination = createPdf.RPDFDestination,
                    IsSetFont = createPdf.IsSetFont,
                    Font = createPdf.Font,
                    Size = createPdf.IsSetFont ? createPdf.RSize : 0,
                    ColorForgroundFont = createPdf.ColorForgroundFont,
                    ColorBackgroundFont = createPdf.ColorBackgroundFont,
                    Left = createPdf.RLeftMargin,
                    Top = createPdf.RCenterMargin,
                    Right = createPdf.RWidth,
                    Bottom = createPdf.RHeight,
                    IsLandscape = createPdf.IsLandscape
                });
                return;
            }
            // Saves the named session's document without ending it; the session stays in the
            // context for later steps.
            SaveBinder save = binder as SaveBinder;
            if (save != null)
            {
                ((PdfClient)context.GetSession(save.SessionName)).Save(Closing(save.PDFEndSessionSaveMini, save.PDFDestination));
                return;
            }

            SessionExistingFileBinder step = (SessionExistingFileBinder)binder;
            // A borrowed client belongs to the session and is neither opened nor disposed here; an
            // own client is created new for this step alone.
            PdfClient client = step.UseSession ? (PdfClient)context.GetSession(step.SessionName) : new PdfClient();
            SessionBinder newFile = step as SessionBinder;
            try
            {
                // With a session nothing is opened and the session's current document is used.
                // Without one, a new file is opened from its path alone, and an existing file with
                // its path and password.
                if (!step.UseSession && newFile != null && newFile.PDFSessionType == PDFSessionType.NewFile)
                    client.CreateSession(new PDFConfigContruct { PDFSessionType = PDFSessionType.NewFile, PDF = newFile.RNewPDF });
                else if (!step.UseSession)
                    client.CreateSession(new PDFConfigContruct { PDFSessionType = PDFSessionType.ExistingFile, PDF = step.RExistingPDF, Password = step.Password });
                RunStep(step, client, context);
                // Readers never save. ConvertBinder derives from SessionBinder, so its conversion
                // happens in this save; with a session it happens only when a later save or end
                // session step writes the document.
                if (!step.UseSession && !(step is SessionReaderBinder))
                    client.Save(Closing(step.PDFEndSessionSaveMini, step.PDFDestination));
            }
            finally
            {
                // Runs even when RunStep or the save throws, so an own client is always disposed;
                // a borrowed session's client stays open.
                if (!step.UseSession)
                    client.Dispose();
            }
        }

        /// <summary>
        /// The chosen pages of a step (e.g. "1,3-5"), or none when the step works on all pages.
        /// </summary>
        private static List<int> Pages(PageType pageType, string pageNo)
        {
            // For any page type other than Custom the list is empty and pageNo is not read, so it
            // may be null.
            return pageType == PageType.Custom ? PageNumber.GetIntArray(pageNo) : new List<int>();
        }

        private static PDFClosingContruct Closing(PDFEndSessionSaveMini mode, string destination)
        {
            // Maps the save mode by member name, so each PDFEndSessionSaveMini name must also
            // exist in PDFEndSessionSave, or Enum.Parse throws ArgumentException.
            return new PDFClosingContruct { PDFEndSessionSave = (PDFEndSessionSave)Enum.Parse(typeof(PDFEndSessionSave), mode.ToString()), PDF = destination };
        }

        /// <summary>
        /// The type tests run in order and the first match wins; a binder type with no branch
        /// throws ActionNotSupportedException, which leaves Run through its finally.
        /// </summary>
        private static void RunStep(SessionExistingFileBinder binder, PdfClient client, IRuntimeContext context)
        {
            if (binder is MergeBinder merge)
                client.Merge(merge.RMergePDF, merge.MergePassword);
            else if (binder is DeleteBinder delete)
                client.DeltePages(PageNumber.GetIntArray(delete.RPageNo));
            else if (binder is SplitBinder split)
                client.Split(new SplitContruct { SplitType = split.SplitType, Destination = split.RPDFDestinationSplitFolder, Page = split.SplitType == SplitType.Custom ? split.RPage : 0 });
            else if (binder is InsertBinder insert)
                client.Insert(new InsertConstruct { SourceType = SourceType.PDF, Source = insert.RPDFSourcePort, Password = insert.InsertPassword, Page = insert.RStartPageNo, PageType = insert.PageType, PageNo = insert.PageType == PageType.Custom ? PageNumber.GetIntArray(insert.RPageNo) : null });
            else if (binder is ExtractBinder extract)
            {
                // Page numbers are parsed only for Custom pages; for other page types RPageNo is
                // not read.
                ExtractConstruct construct = new ExtractConstruct { ExtractPDF = extract.ExtractPDF, ImageFormate = extract.ImageFormate, PageType = extract.PageType, PDFDestinationExtract = extract.PDFDestinationExtract };
                if (extract.PageType == PageType.Custom)
                    construct.pageInt = PageNumber.GetIntArray(extract.RPageNo);
                // Extracted text is stored in the result variable for later steps; any other kind
                // of extraction writes through client.Extract and is passed the path the client
                // was opened with.
                if (extract.ExtractPDF == ExtractPDF.Text)
                    context.SetVariable(extract.RResultVariable, client.ExtractString(construct));
                else
                    client.Extract(construct, client.Construct.PDF);
            }
            else if (binder is StampBinder stamp)
                client.Stamp(new StampContruct
                {
                    StampType = stamp.StampType,
                    StampText = stamp.StampType == StampType.Text ? stamp.RStampText : null,
                    Font = stamp.Font,
                    Size = stamp.StampType == StampType.Text ? stamp.RSize : 0,
                    ColorForground = stamp.ColorForground,
                    ColorBackground = stamp.ColorBackground,
                    ImageFile = stamp.StampType == StampType.ImageStamp ? stamp.RImageFile : null,
                    Width = stamp.StampType == StampType.ImageStamp ? stamp.RWidth : 0,
                    Height = stamp.StampType == StampType.ImageStamp ? stamp.RHeight : 0,
                    PDFFile = stamp.StampType == StampType.TemplatePDF ? stamp.RPDFFile : null,
                    PageIndex = stamp.StampType == StampType.TemplatePDF ? stamp.RPageIndex : 0,
                    Left = stamp.RLeft,
                    Top = stamp.RTop,
                    Rotate = stamp.RRotation,
                    Background = stamp.IsBackground,
                    PageType = stamp.PageType,
                    pageInt = Pages(stamp.PageType, stamp.PageNo)
                });
            else if (binder is AddHeaderFooterBinder header)
                client.AddHeaderFooter(new HeaderFooterContruct
                {
                    HeaderFooter = header.HeaderFooter,
                    HFType = header.HeaderFooterType,
                    HeaderText = header.HeaderFooterType == HeaderFooterType.Text ? header.RHeaderText : null,
                    ImageFile = header.HeaderFooterType == HeaderFooterType.Image ? header.RImageFile : null,
                    Font = header.Font,
                    Size = header.HeaderFooterType == HeaderFooterType.Text ? header.RSize : 0,
                    ColorForground = header.ColorForground,
                    ColorBackground = header.ColorBackground,
                    Width = header.HeaderFooterType == HeaderFooterType.Image ? header.RWidth : 0,
                    Height = header.HeaderFooterType == HeaderFooterType.Image ? header.RHeight : 0,
                    CenterMargin = header.RCenterMargin,
                    BottomMargin = header.RBottomMargin,
                    HorizontalAlignment = header.HorizontalAlignment
                });
            else if (binder is SearchTextBinder search)
                context.SetDataset(search.RDataset, client.SearchText(search.RSearchText, search.RegularExpression, Pages(search.PageType, search.PageNo), search.PageType != PageType.Custom));
            else if (binder is ReplaceTextBinder replace)
                client.ReplaceText(new ReplaceTextConstruct
                {
                    SearchText = replace.RSearchText,
                    ReplaceText = replace.RReplaceText,
                    Regex = replace.RegularExpression,
                    Occurance = replace.Occurance,
                    IsSetFont = replace.IsSetFont,
                    Font = replace.Font,
                    Size = replace.IsSetFont ? replace.RSize : 0,
                    ColorForground = replace.ColorForground,
                    ColorBackground = replace.ColorBackground,
                    PageType = replace.PageType,
                    pageInt = Pages(replace.PageType, replace.PageNo)
                });
            else if (binder is ConvertBinder)
            {
                // The file is converted by saving it as the destination's type (.pdf, .doc, .html).
            }
            else if (binder is GetBinder fields)
                context.SetDataset(fields.RDataset, client.GetAcroFormFieldInfo(new AcroFormContruct { AcroFormFileds = fields.AcroFormFileds, FieldName = fields.AcroFormFileds == AcroFormFileds.FieldName ? fields.RFieldName : null, PageType = fields.PageType, PageNo = Pages(fields.PageType, fields.PageNo) }));
            else if (binder is GetFieldValueBinder value)
                context.SetVariable(value.RResultVariable, client.GetFieldValue(value.RFieldName));
            else if (binder is SetBinder set)
                client.FillAcroFormField(new AcroFormContruct { FieldNames = set.RFieldNames, FieldValues = set.RFieldValues });
            else if (binder is FlattenBinder flatten)
                client.FlattenAcroFormFieldInfo(new AcroFormContruct { AcroFormFileds = flatten.AcroFormFileds, FieldName = flatten.AcroFormFileds == AcroFormFileds.FieldName ? flatten.RFieldName : null });
            else if (binder is AddSignatureBinder sign)
                client.Sign(new SignatureConstruct
                {
                    SignatureType = sign.SignatureType,
                    SignFile = sign.RSignFile,
                    Password = sign.SignPassword,
                    SignReason = sign.SignReason,
                    SignContact = sign.SignContact,
                    SignLocation = sign.SignLocation,
                    ISSignImage = !string.IsNullOrEmpty(sign.SignImage),
                    SignImage = sign.SignImage,
                    Page = sign.RPage,
                    X = sign.RLeftMargin,
                    Y = sign.RCenterMargin,
                    Width = sign.RWidth,
                    Height = sign.RHeight,
                    Visible = sign.IsVisible
                });
            else if (binder is GetSignatureBinder signatures)
                context.SetDataset(signatures.RDataset, client.GetSignature());
            else if (binder is VerifySignatureBinder verify)
                context.SetDataset(verify.RDataset, client.Verify(verify.RSignName));
            else if (binder is ClearSignatureBinder clear)
                client.RemoveSignature(clear.RemoveSignature == RemoveSignature.SignName ? clear.RSignName : null);
            else if (binder is AddAnnotationBinder annotation)
                client.AddAnnotation(new AnnotationConstruct
                {
                    AnnotationType = annotation.AnnotationType,
                    Title = annotation.Title,
                    Content = annotation.Content,
                    PageNo = annotation.RPageNo,
                    Left = annotation.RLeft,
                    Bottom = annotation.RBottom,
                    Width = annotation.RWidth,
                    Height = annotation.RHeight,
                    Font = annotation.Font,
                    Size = annotation.RSize,
                    Opacity = annotation.ROpacity,
                    ForegroundColor = annotation.ColorForeground
                });
            else if (binder is ListAnnotationsBinder list)
                context.SetDataset(list.RDataset, client.GetAnnotationsInfo(new ListAnnotationsConstruct { PageType = list.PageType, PageNumbers = Pages(list.PageType, list.PageNo) }));
            else if (binder is DeleteAnnotationBinder deleteAnnotation)
                client.DeleteAnnotations(deleteAnnotation.AnnotationType,
                    deleteAnnotation.RemoveAnnotationType == RemoveAnnotations.AnnotTitle ? deleteAnnotation.RAnnotationTitle.Split(',').Select(t => t.Trim()).ToList() : new List<string>(),
                    Pages(deleteAnnotation.PageType, deleteAnnotation.PageNo));
            else if (binder is EncryptBinder encrypt)
                client.Encrypt(new EncryptionConstruct { OpenPassword = encrypt.ROpenPassword, PermissionPassword = encrypt.PermissionPassword, EncryptionLevel = encrypt.EncryptionLevel, IsSetPermission = encrypt.IsSetPermission, PrintAllow = encrypt.PrintAllow, ChangeAllow = encrypt.ChangeAllow, CopyAllow = encrypt.CopyAllow });
            else if (binder is DecryptBinder)
                client.Decrypt();
            else if (binder is GetInfoBinder info)
                context.SetDataset(info.RDataset, client.GetPDFInfo());
            else if (binder is GetAttachmentInfoBinder attachments)
                context.SetDataset(attachments.RDataset, client.GetAttachmentsInfo());
            else if (binder is AddAttachmentBinder add)
                client.AddAttachments(add.RFileName, add.Description);
            else if (binder is DeleteAttachmentBinder remove)
                client.DeleteAttachments(remove.AttachmentType, remove.FileName);
            else if (binder is ExtractAttachmentBinder extractAttachment)
                client.ExtractAttachments(extractAttachment.RDestination, extractAttachment.AttachmentType, extractAttachment.FileName, extractAttachment.SaveMode);
            else
                throw new ActionNotSupportedException(binder.GetType().Name);
        }
        #endregion
    }
}

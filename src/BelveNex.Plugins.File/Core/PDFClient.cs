/*
 * Wraps one Aspose.Pdf document for a session: CreateSession opens or creates the file named in
 * Construct, and every other method reads or edits that single in-memory document. The operations
 * cover attachments, page deletion, merge, insert and split, stamps and headers, text extraction,
 * search and replacement, AcroForm fields, signatures and encryption. Some methods keep library
 * facades in fields (form, stamp, signature, security), and whether those fields are set decides
 * how Save and EndSession write the file. Calls are expected in the order constructor,
 * CreateSession, any operations, then EndSession or Dispose. Tabular results come back as DataSet
 * rows whose values are all strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using BelveNex.Plugins.File.Constructs;
using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;
using Aspose.Pdf;
using System.Text.RegularExpressions;
using System.Drawing;
using Aspose.Pdf.InteractiveFeatures.Forms;
using nsoftware.IPWorksZip;
using System.IO;
using System.Collections;
using BelveNex.Plugins.Types;
using Aspose.Pdf.Text.TextOptions;

namespace BelveNex.Plugins.File.Core
{
    /// <summary>
    /// Every public member works on PdfDocument, and only CreateSession assigns it, so calling any
    /// of them first dereferences a null field and throws NullReferenceException. The same happens
    /// when Construct.PDFSessionType is neither ExistingFile nor NewFile, because CreateSession
    /// then assigns nothing.
    /// </summary>
    public class PDFClient : IPDF, IDisposable
    {


        #region Object Declaration

        /// <summary>
        /// The working document for the whole session. CreateSession opens it, EndSession or
        /// Dispose disposes it, and nothing replaces it in between.
        /// </summary>
        private Aspose.Pdf.Document PdfDocument = null;
        /// <summary>
        /// Holds the document opened by the latest Merge call so that EndSession or Dispose can
        /// release it. Each Merge call overwrites the reference with a newly opened document.
        /// </summary>
        private Aspose.Pdf.Document MergeDocument = null;
        /// <summary>
        /// Same role for Insert: the source document of the latest Insert call, released at session
        /// end.
        /// </summary>
        private Aspose.Pdf.Document InsertDocument = null;
        /// <summary>
        /// Set by GetFieldValue, GetAcroFormFieldInfo, FillAcroFormField and
        /// FlattenAcroFormFieldInfo. Once it is non-null, Save calls its Save first, and EndSession
        /// writes the file through it instead of through PdfDocument.
        /// </summary>
        private Aspose.Pdf.Facades.Form PdfForm = null;
        /// <summary>
        /// Set by Stamp to the facade that places stamps. EndSession neither saves through it nor
        /// releases it; only Dispose does.
        /// </summary>
        private Aspose.Pdf.Facades.PdfFileStamp fileStamp = null;
        /// <summary>
        /// Set only by Sign; while it is non-null, EndSession writes the file through this facade.
        /// Verify, GetSignature, GetPDFInfo and RemoveSignature build their own local facades and
        /// leave this field untouched.
        /// </summary>
        private Aspose.Pdf.Facades.PdfFileSignature PdfSign = null;
        /// <summary>
        /// Set only by Encrypt; while it is non-null, EndSession writes the file through it, which
        /// is how the encryption reaches disk.
        /// </summary>
        private Aspose.Pdf.Facades.PdfFileSecurity fileSecurity = null;

        /// <summary>
        /// Session settings. PDF is the path that is opened and saved by default, and its file name
        /// up to the first dot prefixes the Split and image output files. Password and
        /// PDFSessionType steer CreateSession.
        /// </summary>
        public PDFConfigContruct Construct;


        #endregion Object Declaration

        #region Constructor

        /// <summary>
        /// Only stores the settings and applies the Aspose license loaded from a file name; no
        /// document is opened until CreateSession.
        /// </summary>
        public PDFClient(PDFConfigContruct pDFConfigContruct)
        {
            Construct = pDFConfigContruct;

            License PDFLicense = new Aspose.Pdf.License();
            PDFLicense.SetLicense("Aspose.Total.lic");
            PDFLicense.Embedded = true;
        }

        #endregion Constructor

        #region Session Creation

        /// <summary>
        /// ExistingFile opens Construct.PDF, using Construct.Password when one is given. NewFile
        /// writes a one-page blank PDF to Construct.PDF, overwriting any file there, and reopens it
        /// from disk. Exceptions pass to the caller unchanged.
        /// </summary>
        public void CreateSession()
        {
            try
            {
                if (Construct.PDFSessionType == PDFSessionType.ExistingFile)
                {
                    if (!string.IsNullOrEmpty(Construct.Password))
                    {
                        PdfDocument = new Document(Construct.PDF, Construct.Password);
                    }
                    else
                    {
                        PdfDocument = new Document(Construct.PDF);

                        // Only the passwordless path checks IsEncrypted. An encrypted file opened
                        // without a password is refused with ActivityException, so later
                        // operations never run on it.
                        if (PdfDocument.IsEncrypted)
                        {
                            throw new ActivityException(PDFError.SessionNotValid, R.EncryptedFile);
                        }
                    }
                }

                if (Construct.PDFSessionType == PDFSessionType.NewFile)
                {
                    PdfDocument = new Document();
                    // The new file is saved with exactly this one empty page.
                    PdfDocument.Pages.Add();
                    PdfDocument.Save(Construct.PDF);

                    // PdfDocument was assigned just above, so it is non-null here. It is disposed
                    // and the saved file reopened, so the session continues on the document as it
                    // was written to disk.
                    if (PdfDocument != null)
                    {
                        PdfDocument.Dispose();
                    }

                    PdfDocument = new Document(Construct.PDF);

                }

            }
            catch (Exception)
            {

                // A bare throw rethrows with the original stack trace intact.
                throw;
            }
        }

        #endregion Session Creation

        #region Attachments

        /// <summary>
        /// Each existing path in FileList is embedded under its file name alone, and all of them
        /// share one Description. Paths that don't exist are skipped without an error, and a path
        /// listed twice is embedded twice.
        /// </summary>
        public void AddAttachments(List<string> FileList, string Description)
        {
            foreach (string file in FileList)
            {
                if (System.IO.File.Exists(file))
                {
                    // File.Open with only a FileMode asks for read/write access with no sharing,
                    // so a read-only file or one held open by another process throws here.
                    using (System.IO.FileStream filleStream = System.IO.File.Open(file, System.IO.FileMode.Open))
                    {
                        string filename = System.IO.Path.GetFileName(file);
                        FileSpecification fileSpecification = new Aspose.Pdf.FileSpecification(filleStream, filename, Description);
                        PdfDocument.EmbeddedFiles.Add(fileSpecification);
                    }
                }
            }
        }

        /// <summary>
        /// All removes every embedded file. Otherwise File is a comma-separated list of bare file
        /// names, compared exactly (case and spaces included) against the name part of each
        /// attachment. For example, "a.txt, b.txt" yields "a.txt" and " b.txt", so b.txt is not
        /// removed. Names with no match are ignored.
        /// </summary>
        public void DeleteAttachments(AttachmentType AttachmentType, string File)
        {
            List<string> fileList;

            if (AttachmentType == AttachmentType.All)
            {
                PdfDocument.EmbeddedFiles.Delete();
            }
            else
            {
                fileList = new List<string>(File.Split(','));

                // ToList takes a snapshot so that deleting entries does not alter the collection
                // being enumerated.
                foreach (FileSpecification fileSpecification in PdfDocument.EmbeddedFiles.Cast<FileSpecification>().ToList())
                {
                    string file = System.IO.Path.GetFileName(fileSpecification.Name);

                    if (fileList.Contains(file))
                    {
                        PdfDocument.EmbeddedFiles.Delete(fileSpecification.Name);
                    }
                }
            }

        }

        /// <summary>
        /// Writes the selected attachments into Folder, each under its own file name. The selection
        /// rule is the same comma-separated exact-name match as in DeleteAttachments. Every
        /// exception is rewrapped as ActivityException.
        /// </summary>
        public void ExtractAttachments(string Folder, AttachmentType AttachmentType, string File)
        {
            try
            {
                foreach (FileSpecification fileSpecification in PdfDocument.EmbeddedFiles)
                {
                    if (AttachmentType == AttachmentType.All)
                    {
                        // The whole attachment is read into one buffer sized from Contents.Length,
                        // with a single Read call.
                        byte[] myBuffer = new byte[fileSpecification.Contents.Length];
                        fileSpecification.Contents.Read(myBuffer, 0, myBuffer.Length);
                        string filename = System.IO.Path.GetFileName(fileSpecification.Name);
                        string path = System.IO.Path.Combine(Folder, filename);
                        // FileMode.Create creates the file or truncates an existing one, so an
                        // earlier file of the same name is replaced.
                        System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create);
                        fileStream.Write(myBuffer, 0, myBuffer.Length);
                        fileStream.Close();
                    }
                    else
                    {
                        // File is split again for every attachment, and the resulting list is the
                        // same each time.
                        List<string> fileList = new List<string>(File.Split(','));
                        string file = System.IO.Path.GetFileName(fileSpecification.Name);

                        if (fileList.Contains(file))
                        {
                            byte[] myBuffer = new byte[fileSpecification.Contents.Length];
                            fileSpecification.Contents.Read(myBuffer, 0, myBuffer.Length);

                            string filename = System.IO.Path.GetFileName(fileSpecification.Name);
                            string path = System.IO.Path.Combine(Folder, filename);
                            System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create);
                            fileStream.Write(myBuffer, 0, myBuffer.Length);
                            fileStream.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only a message containing this exact text is mapped to the fixed not-found
                // message; any other error keeps its own message.
                if (ex.Message.Contains("Value cannot be null"))
                {
                    throw new ActivityException(PDFError.SessionNotValid, "Attached File not found.");
                }
                else
                {
                    throw new ActivityException(PDFError.SessionNotValid, ex.Message);
                }
            }
        }

        #endregion Attachments

        #region Deletepage

        /// <summary>
        /// PageNo holds 1-based page numbers. A new sorted list replaces the parameter, so the
        /// caller's list is unchanged. For example, [2, 5, 2] becomes [5, 2]: page 5 is deleted
        /// first, and page 2 keeps its number for the second delete.
        /// </summary>
        public void DeltePages(List<int> PageNo)
        {
            // delete from the last page, so the pages still to delete keep their numbers
            PageNo = PageNo.Distinct().OrderByDescending(p => p).ToList();
            for (int i = 0; i < PageNo.Count; i++)
            {
                PdfDocument.Pages.Delete(PageNo[i]);
            }

        }

        #endregion Deletepage

        #region MeargePage

        /// <summary>
        /// Opens file, with password when one is given, and appends all its pages after the last
        /// page of the session document. The source stays open in MergeDocument until session end.
        /// </summary>
        public void Merge(string file, string password)
        {
            if (!string.IsNullOrEmpty(password))
            {
                MergeDocument = new Aspose.Pdf.Document(file, password);
            }
            else
            {
                MergeDocument = new Aspose.Pdf.Document(file);
            }

            PdfDocument.Pages.Add(MergeDocument.Pages);


        }

        #endregion MeargePage

        #region WaterMark/Stamp

        /// <summary>
        /// Add a stamp to a PDF document
        /// </summary>
        /// <param name="stampContruct"></param>
        public void Stamp(StampContruct stampContruct)
        {
            // A new stamping facade over the session document is made on every call, replacing the
            // previous one in fileStamp.
            fileStamp = new Aspose.Pdf.Facades.PdfFileStamp(this.PdfDocument);
            Aspose.Pdf.Facades.Stamp stamp = new Aspose.Pdf.Facades.Stamp();


            // The three StampType branches are exclusive. For any other StampType the stamp is
            // still positioned and added, with no content bound.
            if (stampContruct.StampType == StampType.Text)
            {
                string textTooBind = stampContruct.StampText;
                // Color.FromName takes a known color name such as "Red"; an unknown name yields a
                // color whose ARGB value is zero.
                System.Drawing.Color foreground = System.Drawing.Color.FromName(stampContruct.ColorForground);
                System.Drawing.Color background = System.Drawing.Color.FromName(stampContruct.ColorBackground);
                float fontSize = stampContruct.Size;
                // The text is drawn in Helvetica with WinAnsi encoding at stampContruct.Size.
                stamp.BindLogo(new Aspose.Pdf.Facades.FormattedText(
                     textTooBind,
                     foreground,
                     background,
                    Aspose.Pdf.Facades.FontStyle.Helvetica,
                    Aspose.Pdf.Facades.EncodingType.Winansi,
                    true, fontSize));

            }
            if (stampContruct.StampType == StampType.ImageStamp)
            {
                float width = stampContruct.Width;
                float height = stampContruct.Height;

                // ImageFile is taken as an image path, and Width and Height set the drawn size.
                stamp.BindImage(stampContruct.ImageFile);
                stamp.SetImageSize(width, height);
            }


            if (stampContruct.StampType == StampType.TemplatePDF)
            {
                // Bind a PDF file as a stamp
                stamp.BindPdf(stampContruct.PDFFile, stampContruct.PageIndex);
            }

            // Left and Top become the stamp origin and Rotate becomes its rotation. Background
            // decides whether the stamp goes behind the page content.
            float xIndent = stampContruct.Left;
            float yIndent = stampContruct.Top;
            float rotation = stampContruct.Rotate;
            //set the origin point of stamp 
            stamp.SetOrigin(xIndent, yIndent);
            stamp.Rotation = rotation;
            stamp.IsBackground = stampContruct.Background;

            // For Custom, the stamp is limited to the listed page numbers, copied into the int
            // array the facade expects. For any other PageType, Pages is left as it is.
            if (stampContruct.PageType == PageType.Custom)
            {
                int[] pagenumber = new int[stampContruct.pageInt.Count];

                for (int i = 0; i < stampContruct.pageInt.Count; i++)
                {
                    pagenumber[i] = stampContruct.pageInt[i];

                }
                stamp.Pages = pagenumber;

            }

            // The stamp is added through fileStamp, which EndSession does not save through; only
            // Dispose releases it.
            fileStamp.AddStamp(stamp);
        }

        #endregion WaterMark/Stamp

        #region Header Footer

        /// <summary>
        /// Add Header and footer to a PDF document
        /// </summary>
        /// <param name="hfConstruct"></param>
        public void AddHeaderFooter(HeaderFooterContruct hfConstruct)
        {
            // Text and Image each build one stamp object and add that same object to every page.
            // Any other HFType adds nothing.
            if (hfConstruct.HFType == HeaderFooterType.Text)
            {

                // Initialize new TextStamp with text
                Aspose.Pdf.TextStamp textStamp = new Aspose.Pdf.TextStamp(hfConstruct.HeaderText);

                // A header uses CenterMargin as its distance from the top edge, while a footer
                // uses BottomMargin from the bottom.
                if (hfConstruct.HeaderFooter == BelveNex.Plugins.File.Actions.HeaderFooter.Header)
                {
                    textStamp.TopMargin = hfConstruct.CenterMargin;
                    // by default stamp is added at center position
                    textStamp.VerticalAlignment = Aspose.Pdf.VerticalAlignment.Top;
                }

                if (hfConstruct.HeaderFooter == BelveNex.Plugins.File.Actions.HeaderFooter.Footer)
                {
                    textStamp.BottomMargin = hfConstruct.BottomMargin;
                    // by default stamp is added at center position
                    textStamp.VerticalAlignment = Aspose.Pdf.VerticalAlignment.Bottom;
                }

                // At most one of these three can match. With any other value, the stamp keeps
                // whatever horizontal alignment it already had.
                if (hfConstruct.HorizontalAlignment == BelveNex.Plugins.File.Actions.HorizontalAlignment.Center)
                {
                    textStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center;
                }
                if (hfConstruct.HorizontalAlignment == BelveNex.Plugins.File.Actions.HorizontalAlignment.Left)
                {
                    textStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Left;
                }
                if (hfConstruct.HorizontalAlignment == BelveNex.Plugins.File.Actions.HorizontalAlignment.Right)
                {
                    textStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Right;
                }

                // The font is looked up by the name in hfConstruct.Font, and Size is cast to
                // float.
                textStamp.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont(hfConstruct.Font);
                textStamp.TextState.FontSize = (float)hfConstruct.Size;

                // Both colors go through Color.FromName, so they must be known color names; an
                // unknown name gives a zero ARGB value.
                System.Drawing.Color colorFore = System.Drawing.Color.FromName(hfConstruct.ColorForground);
                System.Drawing.Color colorBack = System.Drawing.Color.FromName(hfConstruct.ColorBackground);

                textStamp.TextState.ForegroundColor = Aspose.Pdf.Color.FromRgb(colorFore);
                textStamp.TextState.BackgroundColor = Aspose.Pdf.Color.FromRgb(colorBack);

                // The same TextStamp instance is added to each page in turn, so every page gets an
                // identical header or footer.
                foreach (Aspose.Pdf.Page page in PdfDocument.Pages)
                {
                    page.AddStamp(textStamp);
                }
            }



            if (hfConstruct.HFType == HeaderFooterType.Image)
            {
                // The image is loaded from hfConstruct.ImageFile and drawn at the given Width and
                // Height.
                Aspose.Pdf.ImageStamp imgStamp = new Aspose.Pdf.ImageStamp(hfConstruct.ImageFile);
                imgStamp.Width = hfConstruct.Width;
                imgStamp.Height = hfConstruct.Height;

                if (hfConstruct.HeaderFooter == BelveNex.Plugins.File.Actions.HeaderFooter.Header)
                {
                    imgStamp.TopMargin = hfConstruct.CenterMargin;
                    // by default stamp is added at center position
                    imgStamp.VerticalAlignment = Aspose.Pdf.VerticalAlignment.Top;
                }

                if (hfConstruct.HeaderFooter == BelveNex.Plugins.File.Actions.HeaderFooter.Footer)
                {
                    imgStamp.BottomMargin = hfConstruct.BottomMargin;
                    // by default stamp is added at center position
                    imgStamp.VerticalAlignment = Aspose.Pdf.VerticalAlignment.Bottom;
                }

                if (hfConstruct.HorizontalAlignment == BelveNex.Plugins.File.Actions.HorizontalAlignment.Center)
                {
                    imgStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center;
                }

                if (hfConstruct.HorizontalAlignment == BelveNex.Plugins.File.Actions.HorizontalAlignment.Left)
                {
                    imgStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Left;
                }

                if (hfConstruct.HorizontalAlignment == BelveNex.Plugins.File.Actions.HorizontalAlignment.Right)
                {
                    imgStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Right;
                }

                // As with text, one ImageStamp instance is added to every page.
                foreach (Aspose.Pdf.Page page in PdfDocument.Pages)
                {
                    page.AddStamp(imgStamp);
                }
            }



        }


        #endregion Header Footer

        #region Extract PDF

        /// <summary>
        /// Extract Content from a PDF Document
        /// </summary>
        /// <param name="extractConstruct"></param>
        public void Extract(ExtractConstruct extractConstruct)
        {
            //Extract Text From PDF
            if (extractConstruct.ExtractPDF == ExtractPDF.TextFile)
            {
                // In TextFile mode the absorbed text is written to PDFDestinationExtract,
                // replacing any existing file. If PageType is neither All nor Custom, an empty
                // file is written.
                string path = extractConstruct.PDFDestinationExtract;

                string extractedText = string.Empty;

                if (extractConstruct.PageType == PageType.All)
                {
                    Aspose.Pdf.Text.TextAbsorber absorber = new Aspose.Pdf.Text.TextAbsorber();
                    // Pure formatting mode is used for both page choices, so All and Custom give
                    // text in the same form.
                    absorber.ExtractionOptions = new Aspose.Pdf.Text.TextOptions.TextExtractionOptions(Aspose.Pdf.Text.TextOptions.TextExtractionOptions.TextFormattingMode.Pure);
                    PdfDocument.Pages.Accept(absorber);
                    extractedText = absorber.Text;
                }


                if (extractConstruct.PageType == PageType.Custom)
                {
                    Aspose.Pdf.Text.TextAbsorber textAbsorber = new Aspose.Pdf.Text.TextAbsorber();
                    textAbsorber.ExtractionOptions = new Aspose.Pdf.Text.TextOptions.TextExtractionOptions(Aspose.Pdf.Text.TextOptions.TextExtractionOptions.TextFormattingMode.Pure);


                    // One absorber is passed every listed page in list order, and its Text is read
                    // once after the loop. pageInt holds 1-based page numbers.
                    for (int i = 0; i < extractConstruct.pageInt.Count; i++)
                    {
                        int pageNo = extractConstruct.pageInt[i];
                        PdfDocument.Pages[pageNo].Accept(textAbsorber);
                    }

                    extractedText = textAbsorber.Text;

                }

                System.IO.File.WriteAllText(path, extractedText);
            }



            //Extract Content From a PDF
            if (extractConstruct.ExtractPDF == ExtractPDF.Page)
            {
                // Page mode first prints each attachment's metadata to the console and writes the
                // attachment's bytes to a file named after it.
                Aspose.Pdf.EmbeddedFileCollection embeddedFiles = PdfDocument.EmbeddedFiles;
                Console.WriteLine("Total files : {0}", embeddedFiles.Count);
                foreach (Aspose.Pdf.FileSpecification fileSpecification in embeddedFiles)
                {
                    Console.WriteLine("Name: {0}", fileSpecification.Name);
                    Console.WriteLine("Description: {0}", fileSpecification.Description);
                    Console.WriteLine("Mime Type: {0}", fileSpecification.MIMEType);

                    if (fileSpecification.Params != null)
                    {
                        Console.WriteLine("CheckSum: {0}", fileSpecification.Params.CheckSum);
                        Console.WriteLine("Creation Date: {0}", fileSpecification.Params.CreationDate);
                        Console.WriteLine("Modification Date: {0}", fileSpecification.Params.ModDate);
                        Console.WriteLine("Size: {0}", fileSpecification.Params.Size);
                    }

                    byte[] myBuffer = new byte[fileSpecification.Contents.Length];
                    fileSpecification.Contents.Read(myBuffer, 0, myBuffer.Length);
                    string attachmentName = System.IO.Path.GetFileName(fileSpecification.Name);
                    // The path is only the attachment's file name, so the file lands in the
                    // process's current working directory and replaces any file of that name
                    // there.
                    System.IO.FileStream fileStream = new System.IO.FileStream(attachmentName, System.IO.FileMode.Create);
                    fileStream.Write(myBuffer, 0, myBuffer.Length);
                    fileStream.Close();
                }

                // The selected pages are then copied into a new document saved to
                // PDFDestinationExtract. With Custom they follow pageInt's order, and a number
                // listed twice gives two copies.
                Document doc = new Document();

                if (extractConstruct.PageType == PageType.All)
                {
                    foreach (Page page in PdfDocument.Pages)
                    {
                        doc.Pages.Add(page);
                    }
                }

                if (extractConstruct.PageType == PageType.Custom)
                {
                    for (int i = 0; i < extractConstruct.pageInt.Count; i++)
                    {
                        int pageNo = extractConstruct.pageInt[i];
                        Page page = PdfDocument.Pages[pageNo];
                        doc.Pages.Add(page);
                    }
                }

                doc.Save(extractConstruct.PDFDestinationExtract);   // Save the extracted pages as a PDF
                doc.Dispose();
            }


            //Extract Images From PDF
            if (extractConstruct.ExtractPDF == ExtractPDF.Image)
            {
                string Path = extractConstruct.PDFDestinationExtract;
                int j = 1;

                // JPEG is the fallback when ImageFormate matches none of the five cases below.
                string format = ".jpg";
                System.Drawing.Imaging.ImageFormat imageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                string path1 = extractConstruct.PDFDestinationExtract;

                if (extractConstruct.ImageFormate == ImageFormate.JPEG)
                {
                    format = ".jpg";
                    imageFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                }
                if (extractConstruct.ImageFormate == ImageFormate.BMP)
                {
                    format = ".bmp";
                    imageFormat = System.Drawing.Imaging.ImageFormat.Bmp;

                }
                if (extractConstruct.ImageFormate == ImageFormate.GIF)
                {
                    format = ".gif";
                    imageFormat = System.Drawing.Imaging.ImageFormat.Gif;

                }
                if (extractConstruct.ImageFormate == ImageFormate.TIFF)
                {
                    format = ".tiff";
                    imageFormat = System.Drawing.Imaging.ImageFormat.Tiff;
                }
                if (extractConstruct.ImageFormate == ImageFormate.PNG)
                {
                    format = ".png";
                    imageFormat = System.Drawing.Imaging.ImageFormat.Png;

                }

                // Output names start with the source file name up to its first dot. For example,
                // with Construct.PDF "C:\in\report.v2.pdf", destination "C:\out" and PNG, the
                // first image of page 3 becomes "C:\out\report_Page 3_Image 1.png".
                string createimgpath = Construct.PDF;
                System.IO.FileInfo fi = new System.IO.FileInfo(createimgpath);
                string name = fi.Name;
                string[] split = name.Split('.');
                string path = "\\" + split[0];

                // j counts images within one page starting at 1 and is reset after each page, so
                // numbering restarts on every page. Files with the same name are replaced.
                if (extractConstruct.PageType == PageType.All)
                {
                    for (int i = 1; i <= PdfDocument.Pages.Count; i++)
                    {
                        Aspose.Pdf.XImageCollection imageCollection = this.PdfDocument.Pages[i].Resources.Images;

                        foreach (Aspose.Pdf.XImage xImage in imageCollection)
                        {
                            // The image is fetched by the counter j rather than taken from xImage;
                            // j runs from 1 upward as the loop advances.
                            Aspose.Pdf.XImage image = this.PdfDocument.Pages[i].Resources.Images[j];
                            System.IO.FileStream fs = new System.IO.FileStream(path1 + path + "_Page " + i + "_Image " + j + format, System.IO.FileMode.Create);
                            image.Save(fs, imageFormat);
                            fs.Close();
                            j++;

                        }

                        j = 1;

                    }


                }

                if (extractConstruct.PageType == PageType.Custom)
                {

                    // Custom walks pageInt in order, so a page listed twice writes the same files
                    // a second time.
                    for (int i = 0; i < extractConstruct.pageInt.Count; i++)
                    {

                        int pageno = extractConstruct.pageInt[i];
                        Aspose.Pdf.XImageCollection imageCollection = this.PdfDocument.Pages[pageno].Resources.Images;

                        foreach (Aspose.Pdf.XImage xImage in imageCollection)
                        {
                            Aspose.Pdf.XImage image = this.PdfDocument.Pages[pageno].Resources.Images[j];
                            System.IO.FileStream fs = new System.IO.FileStream(path1 + path + "_Page " + pageno + "_Image " + j + format, System.IO.FileMode.Create);
                            image.Save(fs, imageFormat);
                            fs.Close();
                            j++;
                        }
                        j = 1;
                    }


                }

            }



        }

        /// <summary>
        /// ExtractString
        /// </summary>
        /// <param name="extractConstruct"></param>
        /// <returns></returns>
        public string ExtractString(ExtractConstruct extractConstruct)
        {
            // Uses the same absorption as the TextFile mode of Extract, but returns the text
            // instead of writing it. The result stays empty when PageType is neither All nor
            // Custom.
            string extractedText = string.Empty;

            if (extractConstruct.PageType == PageType.All)
            {
                Aspose.Pdf.Text.TextAbsorber absorber = new Aspose.Pdf.Text.TextAbsorber();
                absorber.ExtractionOptions = new Aspose.Pdf.Text.TextOptions.TextExtractionOptions(Aspose.Pdf.Text.TextOptions.TextExtractionOptions.TextFormattingMode.Pure);
                PdfDocument.Pages.Accept(absorber);
                extractedText = absorber.Text;
            }


            if (extractConstruct.PageType == PageType.Custom)
            {
                Aspose.Pdf.Text.TextAbsorber textAbsorber = new Aspose.Pdf.Text.TextAbsorber();
                textAbsorber.ExtractionOptions = new Aspose.Pdf.Text.TextOptions.TextExtractionOptions(Aspose.Pdf.Text.TextOptions.TextExtractionOptions.TextFormattingMode.Pure);

                for (int i = 0; i < extractConstruct.pageInt.Count; i++)
                {
                    int pageNo = extractConstruct.pageInt[i];
                    PdfDocument.Pages[pageNo].Accept(textAbsorber);
                }

                extractedText = textAbsorber.Text;

            }

            return extractedText;

        }

        #endregion Extract PDF

        #region GetFieldValue

        /// <summary>
        /// Get the Acro-Form field value based on the specific field name
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public string GetFieldValue(string fieldName)
        {
            string fieldValue = string.Empty;

            // A new Form facade replaces PdfForm on each call. Because PdfForm is now non-null,
            // Save and EndSession will write through it.
            PdfForm = new Aspose.Pdf.Facades.Form(this.PdfDocument);
            fieldValue = PdfForm.GetField(fieldName).ToString();


            return fieldValue;
        }


        #endregion GetFieldValue

        #region Search Text

        /// <summary>
        /// Get dataSet having information about the text searched in a PDF document.
        /// </summary>
        /// <param name="searchText">Text which needs to be searched in Doc</param>
        /// <param name="regex">using Regular expression</param>
        /// <param name="PageNo"></param>
        /// <param name="allPage"></param>
        /// <returns></returns>
        public DataSet SearchText(string searchText, bool regex, List<int> PageNo, bool allPage)
        {
            // Ten string columns; every fragment found becomes one row whose values line up with
            // these names.
            DataSet outputList = new DataSet("Text", "Page", "XIndent", "YIndent",
                                             "FontName", "FontIsAccessible", "FontIsEmbedded", "FontIsSubset",
                                              "FontSize", "ForegroundColor");


            // With allPage, every page from 1 to Count is searched and PageNo is not read.
            // Otherwise only PageNo's pages are searched, in list order, so a repeated number
            // repeats its rows.
            if (allPage == true)
            {
                for (int i = 1; i <= PdfDocument.Pages.Count; i++)
                {
                    // A fresh absorber per page keeps each page's fragments separate. With regex
                    // true, searchText is treated as a regular expression.
                    Aspose.Pdf.Text.TextFragmentAbsorber absorber = new Aspose.Pdf.Text.TextFragmentAbsorber(searchText);

                    if (regex == true)
                    {
                        Aspose.Pdf.Text.TextOptions.TextSearchOptions options = new Aspose.Pdf.Text.TextOptions.TextSearchOptions(true);
                        absorber.TextSearchOptions = options;

                    }

                    absorber.Visit(this.PdfDocument.Pages[i]);

                    Aspose.Pdf.Text.TextFragmentCollection fragments = absorber.TextFragments;

                    foreach (Aspose.Pdf.Text.TextFragment fragment in fragments)
                    {
                        string Text = fragment.Text.ToString();
                        string Page = i.ToString();


                        // "n2" gives two decimals with group separators in the current culture;
                        // for example, 1234.5 becomes "1,234.50" under en-US.
                        string x = fragment.Position.XIndent.ToString("n2");
                        string y = fragment.Position.YIndent.ToString("n2");
                        string fontName = fragment.TextState.Font.FontName.ToString();
                        string fontAcce = fragment.TextState.Font.IsAccessible.ToString();
                        string fontEmbed = fragment.TextState.Font.IsEmbedded.ToString();
                        string fontsubset = fragment.TextState.Font.IsSubset.ToString();
                        string fontsize = fragment.TextState.FontSize.ToString();
                        // The foreground color becomes a System.Drawing.Color. For a color built
                        // from ARGB values, Name is the hex ARGB value; for example, opaque black
                        // gives "ff000000".
                        System.Drawing.Color all = fragment.TextState.ForegroundColor.ToRgb();

                        outputList.Rows.Add(outputList.CreateRow(Text, Page, x, y, fontName, fontAcce, fontEmbed,
                                                                 fontsubset, fontsize, all.Name.ToString()));

                    }

                }
            }

            else
            {
                for (int i = 0; i < PageNo.Count; i++)
                {
                    Aspose.Pdf.Text.TextFragmentAbsorber absorber = new Aspose.Pdf.Text.TextFragmentAbsorber(searchText);
                    if (regex == true)
                    {
                        Aspose.Pdf.Text.TextOptions.TextSearchOptions options = new Aspose.Pdf.Text.TextOptions.TextSearchOptions(true);
                        absorber.TextSearchOptions = options;

                    }
                    // Entries in PageNo are 1-based page numbers.
                    int pageno = PageNo[i];

                    this.PdfDocument.Pages[pageno].Accept(absorber);
                    Aspose.Pdf.Text.TextFragmentCollection fragments = absorber.TextFragments;

                    foreach (Aspose.Pdf.Text.TextFragment fragment in fragments)
                    {
                        string Text = fragment.Text.ToString();
                        string Page = pageno.ToString();


                        string x = fragment.Position.XIndent.ToString("n2");
                        string y = fragment.Position.YIndent.ToString("n2");
                        string fontName = fragment.TextState.Font.FontName.ToString();
                        string fontAcce = fragment.TextState.Font.IsAccessible.ToString();
                        string fontEmbed = fragment.TextState.Font.IsEmbedded.ToString();
                        string fontsubset = fragment.TextState.Font.IsSubset.ToString();
                        string fontsize = fragment.TextState.FontSize.ToString();
                        System.Drawing.Color all = fragment.TextState.ForegroundColor.ToRgb();


                        outputList.Rows.Add(outputList.CreateRow(Text, Page, x, y, fontName, fontAcce, fontEmbed,
                                                                 fontsubset, fontsize, all.Name.ToString()));
                    }
                }

            }
            return outputList;
        }
        #endregion Search Text

        #region Replace String

        /// <summary>
        /// Replace string in a PDF document
        /// </summary>
        /// <param name="replaceTextConstruct"></param>
        public void ReplaceText(ReplaceTextConstruct replaceTextConstruct)
        {
            // occure holds the number of matches to replace once Occurance is parsed, and stays 0
            // until then.
            int occure = 0;
            int repcount = 1;

            bool rege = replaceTextConstruct.Regex;
            // One absorber, with the Regex flag from the construct, serves every page and both
            // page modes.
            Aspose.Pdf.Text.TextOptions.TextSearchOptions options = new Aspose.Pdf.Text.TextOptions.TextSearchOptions(rege);

            Aspose.Pdf.Text.TextFragmentAbsorber absorber = new Aspose.Pdf.Text.TextFragmentAbsorber(replaceTextConstruct.SearchText, options);

            if (replaceTextConstruct.PageType == PageType.Custom)
            {
                // A non-empty Occurance limits each listed page to its first N matches. It is
                // parsed with Convert.ToInt32, so non-numeric text throws FormatException, and 0
                // or a negative number replaces nothing.
                if (!string.IsNullOrEmpty(replaceTextConstruct.Occurance))
                {
                    occure = Convert.ToInt32(replaceTextConstruct.Occurance);
                    for (int j = 0; j < replaceTextConstruct.pageInt.Count; j++)
                    {
                        int pageNo = replaceTextConstruct.pageInt[j];
                        PdfDocument.Pages[pageNo].Accept(absorber);
                        Aspose.Pdf.Text.TextFragmentCollection text = absorber.TextFragments;

                        // A listed page with no match throws, and pages handled earlier in the
                        // loop have already been changed in memory by then.
                        if (text.Count == 0)
                        {
                            throw new ActivityException(PDFError.ExtractTextError, R.ResplaceFail, replaceTextConstruct.SearchText);
                        }
                        // Fragments are indexed from 1, and the loop stops at the smaller bound.
                        // For example, Occurance "2" with 5 matches replaces fragments 1 and 2,
                        // while with 1 match only fragment 1 is replaced.
                        for (int i = 1; i <= occure && i <= text.Count; i++)
                        {
                            Aspose.Pdf.Text.TextFragment frag = text[i];
                            frag.Text = replaceTextConstruct.ReplaceText;

                            // With IsSetFont, each replaced fragment also gets the font found by
                            // name, the size, and foreground and background colors from known
                            // color names.
                            if (replaceTextConstruct.IsSetFont == true)
                            {
                                frag.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont(replaceTextConstruct.Font);
                                frag.TextState.FontSize = (float)replaceTextConstruct.Size;
                                System.Drawing.Color colorFore = System.Drawing.Color.FromName(replaceTextConstruct.ColorForground);
                                System.Drawing.Color colorBack = System.Drawing.Color.FromName(replaceTextConstruct.ColorBackground);
                                frag.TextState.ForegroundColor = Aspose.Pdf.Color.FromRgb(colorFore);
                                frag.TextState.BackgroundColor = Aspose.Pdf.Color.FromRgb(colorBack);
                            }
                            repcount++;
                        }

                    }
                }

                else
                {
                    // Without Occurance, every match on each listed page is replaced.
                    for (int j = 0; j < replaceTextConstruct.pageInt.Count; j++)
                    {
                        int pageNo = replaceTextConstruct.pageInt[j];
                        PdfDocument.Pages[pageNo].Accept(absorber);
                        Aspose.Pdf.Text.TextFragmentCollection text = absorber.TextFragments;

                        if (text.Count == 0)
                        {
                            throw new ActivityException(PDFError.ExtractTextError, R.ResplaceFail, replaceTextConstruct.SearchText);
                        }

                        foreach (Aspose.Pdf.Text.TextFragment fragg in text)
                        {

                            fragg.Text = replaceTextConstruct.ReplaceText;

                            if (replaceTextConstruct.IsSetFont == true)
                            {
                                fragg.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont(replaceTextConstruct.Font);
                                fragg.TextState.FontSize = (float)replaceTextConstruct.Size;
                                System.Drawing.Color colorFore = System.Drawing.Color.FromName(replaceTextConstruct.ColorForground);
                                System.Drawing.Color colorBack = System.Drawing.Color.FromName(replaceTextConstruct.ColorBackground);
                                fragg.TextState.ForegroundColor = Aspose.Pdf.Color.FromRgb(colorFore);
                                fragg.TextState.BackgroundColor = Aspose.Pdf.Color.FromRgb(colorBack);
                            }
                        }
                    }

                }

            }

            // All searches the whole document at once, and zero matches throws before anything is
            // changed.
            if (replaceTextConstruct.PageType == PageType.All)
            {
                this.PdfDocument.Pages.Accept(absorber);
                Aspose.Pdf.Text.TextFragmentCollection text = absorber.TextFragments;

                if (text.Count == 0)
                {
                    throw new ActivityException(PDFError.ExtractTextError, R.ResplaceFail, replaceTextConstruct.SearchText);
                }

                if (!string.IsNullOrEmpty(replaceTextConstruct.Occurance))
                {
                    occure = Convert.ToInt32(replaceTextConstruct.Occurance);
                    // Here N counts across the whole document, in the order the absorber lists
                    // fragments, not per page.
                    for (int i = 1; i <= occure && i <= text.Count; i++)
                    {
                        Aspose.Pdf.Text.TextFragment frag = text[i];
                        frag.Text = replaceTextConstruct.ReplaceText;



                        if (replaceTextConstruct.IsSetFont == true)
                        {
                            frag.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont(replaceTextConstruct.Font);
                            frag.TextState.FontSize = (float)replaceTextConstruct.Size;
                            System.Drawing.Color colorFore = System.Drawing.Color.FromName(replaceTextConstruct.ColorForground);
                            System.Drawing.Color colorBack = System.Drawing.Color.FromName(replaceTextConstruct.ColorBackground);
                            frag.TextState.ForegroundColor = Aspose.Pdf.Color.FromRgb(colorFore);
                            frag.TextState.BackgroundColor = Aspose.Pdf.Color.FromRgb(colorBack);

                        }
                    }

                }

                else
                {
                    // Without Occurance, every match in the document is replaced.
                    foreach (Aspose.Pdf.Text.TextFragment frag in text)
                    {

                        frag.Text = replaceTextConstruct.ReplaceText;

                        if (replaceTextConstruct.IsSetFont == true)
                        {
                            frag.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont(replaceTextConstruct.Font);
                            frag.TextState.FontSize = (float)replaceTextConstruct.Size;
                            System.Drawing.Color colorFore = System.Drawing.Color.FromName(replaceTextConstruct.ColorForground);
                            System.Drawing.Color colorBack = System.Drawing.Color.FromName(replaceTextConstruct.ColorBackground);
                            frag.TextState.ForegroundColor = Aspose.Pdf.Color.FromRgb(colorFore);
                            frag.TextState.BackgroundColor = Aspose.Pdf.Color.FromRgb(colorBack);

                        }
                    }

                }



            }

        }

        #endregion Replace String

        #region Split PDF

        /// <summary>
        /// Split a PDF document
        /// </summary>
        /// <param name="splitConstruct"></param>
        public void Split(SplitContruct splitConstruct)
        {
            // Output files are named Destination + "\" + the source file name up to its first dot
            // + a suffix; for example, "report.v2.pdf" into "C:\out" gives names starting
            // "C:\out\report". Pages are copied, and the session document itself is not changed.
            string sourcepath = Construct.PDF;
            System.IO.FileInfo fi = new System.IO.FileInfo(sourcepath);
            string name = fi.Name;
            string[] split = name.Split('.');
            string createpath = "\\" + split[0];

            // Half puts the first Count/2 pages, rounded down, in one file and the rest in
            // another. For example, 7 pages give " (1-3).pdf" and " (4-7).pdf".
            if (splitConstruct.SplitType == SplitType.Half)
            {

                // Fewer than two pages throws, for Half, EvenOdd and Custom alike; Individual has
                // no minimum.
                if (PdfDocument.Pages.Count < 2)
                {


                    throw new ActivityException(PDFError.SplitLessFileError, R.ErrorSplitLessFile_f);

                }
                int mid = PdfDocument.Pages.Count / 2;
                Document doc = new Aspose.Pdf.Document();
                for (int i = 1; i <= mid; i++)
                {
                    doc.Pages.Add(PdfDocument.Pages[i]);
                }

                string filename = " (1-" + mid + ").pdf";
                doc.Save(splitConstruct.Destination + createpath + filename);
                doc.Dispose();

                int node = mid + 1;
                Document doc1 = new Aspose.Pdf.Document();
                for (int i = node; i <= PdfDocument.Pages.Count; i++)
                {
                    doc1.Pages.Add(PdfDocument.Pages[i]);
                }


                filename = " (" + node + "-" + PdfDocument.Pages.Count + ").pdf";
                doc1.Save(splitConstruct.Destination + createpath + filename);
                doc1.Dispose();

            }

            // Even-numbered pages go to "_Even_Pages.pdf" and odd ones to "_Odd_Pages.pdf". For
            // example, 5 pages give 2 and 4 in one file, and 1, 3 and 5 in the other.
            if (splitConstruct.SplitType == SplitType.EvenOdd)
            {
                if (PdfDocument.Pages.Count < 2)
                {

                    throw new ActivityException(PDFError.SplitLessFileError, R.ErrorSplitLessFile_f);

                }
                Document doc1 = new Aspose.Pdf.Document();
                Document doc2 = new Aspose.Pdf.Document();
                for (int i = 1; i <= PdfDocument.Pages.Count; i++)
                {
                    if (i % 2 == 0)
                    {
                        doc1.Pages.Add(PdfDocument.Pages[i]);
                    }
                    else
                    {
                        doc2.Pages.Add(PdfDocument.Pages[i]);
                    }
                }

                string filename = "_Even_Pages.pdf";
                doc1.Save(splitConstruct.Destination + createpath + filename);
                doc1.Dispose();

                string filename1 = "_Odd_Pages.pdf";
                doc2.Save(splitConstruct.Destination + createpath + filename1);
                doc2.Dispose();


            }

            // Individual writes one file per page, named "_Page 1.pdf", "_Page 2.pdf" and so on,
            // in page order.
            if (splitConstruct.SplitType == SplitType.Individual)
            {
                int inno = 1;

                foreach (Aspose.Pdf.Page page in PdfDocument.Pages)
                {
                    Document doc3 = new Aspose.Pdf.Document();
                    doc3.Pages.Add(page);
                    doc3.Save(splitConstruct.Destination + createpath + "_Page " + inno + ".pdf");
                    doc3.Dispose();
                    inno++;
                }
            }


            // Custom splits after page splitConstruct.Page; for example, Page 2 of 5 gives "
            // (1-2).pdf" and " (3-5).pdf". With Page equal to the page count, the second loop runs
            // zero times, and for 5 pages its file is named " (6-5).pdf".
            if (splitConstruct.SplitType == SplitType.Custom)
            {
                if (PdfDocument.Pages.Count < 2)
                {
                    throw new ActivityException(PDFError.SplitLessFileError, R.ErrorSplitLessFile_f);
                }
                int mid = splitConstruct.Page;
                Document doc = new Document();
                for (int i = 1; i <= mid; i++)
                {
                    doc.Pages.Add(PdfDocument.Pages[i]);
                }

                string filename1 = " (1-" + mid + ").pdf";
                doc.Save(splitConstruct.Destination + createpath + filename1);
                doc.Dispose();

                int node = mid + 1;
                Document doc1 = new Document();
                for (int i = node; i <= PdfDocument.Pages.Count; i++)
                {
                    doc1.Pages.Add(PdfDocument.Pages[i]);
                }


                string filename = " (" + node + "-" + PdfDocument.Pages.Count + ").pdf";
                doc1.Save(splitConstruct.Destination + createpath + filename);
                doc1.Dispose();
            }

        }

        #endregion Split PDF

        #region Insert Document From PDF

        /// <summary>
        /// Insert pages from PDF to PDF
        /// </summary>
        /// <param name="insertConstruct"></param>
        public void Insert(SplitContruct insertConstruct)
        {
            // Opens Source, with Password when one is given, and keeps it in InsertDocument until
            // session end. Each call replaces the reference.
            if (!string.IsNullOrEmpty(insertConstruct.Password))
            {
                InsertDocument = new Aspose.Pdf.Document(insertConstruct.Source, insertConstruct.Password);
            }
            else
            {
                InsertDocument = new Aspose.Pdf.Document(insertConstruct.Source);
            }

            // All inserts every source page at position Page of the session document.
            if (insertConstruct.PageType == PageType.All)
            {
                PdfDocument.Pages.Insert(insertConstruct.Page, InsertDocument.Pages);
            }

            // Custom gathers the listed source pages (1-based) in list order and inserts them as
            // one block at position Page.
            if (insertConstruct.PageType == PageType.Custom)
            {
                Aspose.Pdf.Page[] pages = new Aspose.Pdf.Page[insertConstruct.PageNo.Count];

                for (int i = 0; i < insertConstruct.PageNo.Count; i++)
                {
                    pages[i] = InsertDocument.Pages[insertConstruct.PageNo[i]];
                }

                PdfDocument.Pages.Insert(insertConstruct.Page, pages);
            }
        }

        #endregion Insert Document From PDF

        #region Acro-Form


        /// <summary>
        /// Returns one row per field with its value, type, box and page, all as strings. Building a
        /// Form facade here sets PdfForm, which changes how Save and EndSession write the file.
        /// </summary>
        public DataSet GetAcroFormFieldInfo(AcroFormContruct acroConstruct)
        {
            DataSet dataSet = new DataSet("FieldName", "FieldValue", "FieldType", "X", "Y", "Width", "Height", "PageNumber");
            PdfForm = new Aspose.Pdf.Facades.Form(this.PdfDocument);

            if (acroConstruct.AcroFormFileds == AcroFormFileds.All)
            {

                // All reads every field name the form reports.
                string[] s = PdfForm.FieldNames;
                for (int i = 0; i < s.Length; i++)
                {

                    string fields = s[i];
                    Aspose.Pdf.Facades.FormFieldFacade ffacd = PdfForm.GetFieldFacade(fields);
                    string fieldName = fields.ToString();
                    string fieldValue = PdfForm.GetField(fields).ToString();
                    string fieldType = PdfForm.GetFieldType(fields).ToString();
                    string x = ffacd.Box.X.ToString();
                    string y = ffacd.Box.Y.ToString();
                    string width = ffacd.Box.Width.ToString();
                    string height = ffacd.Box.Height.ToString();
                    string pagenumber = ffacd.PageNumber.ToString();

                    // In All mode the row is added unconditionally. In Custom mode it is added
                    // once for each entry in PageNo that equals the field's page, so a page listed
                    // twice yields the row twice.
                    if (acroConstruct.PageType == PageType.All)
                    {
                        dataSet.Rows.Add(dataSet.CreateRow(fieldName, fieldValue, fieldType, x, y, width, height, pagenumber));
                    }


                    if (acroConstruct.PageType == PageType.Custom)
                    {

                        for (int j = 0; j < acroConstruct.PageNo.Count; j++)
                        {
                            if (ffacd.PageNumber == acroConstruct.PageNo[j])
                            {
                                dataSet.Rows.Add(dataSet.CreateRow(fieldName, fieldValue, fieldType, x, y, width, height, pagenumber));
                            }
                        }

                    }

                }

            }

            // FieldName holds one name or a comma-separated list. Names are used exactly as split,
            // spaces included, so "a, b" asks for " b".
            if (acroConstruct.AcroFormFileds == AcroFormFileds.FieldName)
            {

                if (acroConstruct.FieldName.Contains(","))
                {
                    string[] split = acroConstruct.FieldName.Split(',');

                    string[] fields = split;

                    for (int i = 0; i < fields.Length; i++)
                    {
                        string field = fields[i];

                        Aspose.Pdf.Facades.FormFieldFacade ffacd = PdfForm.GetFieldFacade(field);
                        string fieldName = field;
                        string fieldValue = PdfForm.GetField(field);
                        string fieldType = PdfForm.GetFieldType(field).ToString();
                        string x = ffacd.Box.X.ToString();
                        string y = ffacd.Box.Y.ToString();
                        string width = ffacd.Box.Width.ToString();
                        string height = ffacd.Box.Height.ToString();
                        string pagenumber = ffacd.PageNumber.ToString();


                        if (acroConstruct.PageType == PageType.All)
                        {
                            dataSet.Rows.Add(dataSet.CreateRow(fieldName, fieldValue, fieldType, x, y, width, height, pagenumber));
                        }

                        if (acroConstruct.PageType == PageType.Custom)
                        {
                            for (int j = 0; j < acroConstruct.PageNo.Count; j++)
                            {
                                if (ffacd.PageNumber == acroConstruct.PageNo[j])
                                {
                                    dataSet.Rows.Add(dataSet.CreateRow(fieldName, fieldValue, fieldType, x, y, width, height, pagenumber));
                                }
                            }
                        }


                    }
                }

                else
                {

                    // Without a comma, the whole string is used as a single field name.
                    Aspose.Pdf.Facades.FormFieldFacade ffacd = PdfForm.GetFieldFacade(acroConstruct.FieldName);
                    string fieldName = acroConstruct.FieldName;
                    string fieldValue = PdfForm.GetField(acroConstruct.FieldName);
                    string fieldType = PdfForm.GetFieldType(acroConstruct.FieldName).ToString();
                    string x = ffacd.Box.X.ToString();
                    string y = ffacd.Box.Y.ToString();
                    string width = ffacd.Box.Width.ToString();
                    string height = ffacd.Box.Height.ToString();
                    string pagenumber = ffacd.PageNumber.ToString();


                    if (acroConstruct.PageType == PageType.All)
                    {
                        dataSet.Rows.Add(dataSet.CreateRow(fieldName, fieldValue, fieldType, x, y, width, height, pagenumber));
                    }

                    if (acroConstruct.PageType == PageType.Custom)
                    {

                        for (int j = 0; j < acroConstruct.PageNo.Count; j++)
                        {
                            if (ffacd.PageNumber == acroConstruct.PageNo[j])
                            {
                                dataSet.Rows.Add(dataSet.CreateRow(fieldName, fieldValue, fieldType, x, y, width, height, pagenumber));
                            }
                        }

                    }
                }


            }


            return dataSet;
        }

        /// <summary>
        /// FieldNames and FieldValues are paired by index, so FieldValues needs at least as many
        /// entries as FieldNames, and extra values are ignored. The Form facade created in PdfForm
        /// is what Save and EndSession write through.
        /// </summary>
        public void FillAcroFormField(AcroFormContruct acroConstruct)
        {
            PdfForm = new Aspose.Pdf.Facades.Form(this.PdfDocument);

            for (int i = 0; i < acroConstruct.FieldNames.Count; i++)
            {
                string field = acroConstruct.FieldNames[i];
                PdfForm.FillField(field, acroConstruct.FieldValues[i]);
            }
        }


        /// <summary>
        /// All flattens every field. FieldName flattens one name, or each name of a comma-separated
        /// list split without trimming. Any other AcroFormFileds value flattens nothing but still
        /// sets PdfForm.
        /// </summary>
        public void FlattenAcroFormFieldInfo(AcroFormContruct acroConstruct)
        {
            PdfForm = new Aspose.Pdf.Facades.Form(this.PdfDocument);

            if (acroConstruct.AcroFormFileds == AcroFormFileds.All)
            {
                PdfForm.FlattenAllFields();
            }

            if (acroConstruct.AcroFormFileds == AcroFormFileds.FieldName)
            {
                if (acroConstruct.FieldName.Contains(","))
                {
                    string[] split = acroConstruct.FieldName.Split(',');

                    string[] fields = split;

                    for (int i = 0; i < fields.Length; i++)
                    {
                        string field = fields[i];
                        PdfForm.FlattenField(field);
                    }

                }

                else
                {
                    PdfForm.FlattenField(acroConstruct.FieldName);
                }
            }

        }






        #endregion Acro-Form

        #region Digital Signing

        /// <summary>
        /// The three branches differ only in the signature class built from SignFile and Password.
        /// Each signs page Page with reason, contact and location, inside the rectangle at X, Y
        /// sized Width by Height, shown or hidden per Visible. The facade is kept in PdfSign, so
        /// EndSession writes the signed file through it.
        /// </summary>
        public void Sign(SignatureConstruct signConstruct)
        {
            if (signConstruct.SignatureType == SignatureType.PKCS1)
            {
                bool status = signConstruct.Visible;
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(signConstruct.X, signConstruct.Y, signConstruct.Width, signConstruct.Height);
                Aspose.Pdf.InteractiveFeatures.Forms.PKCS1 field = new Aspose.Pdf.InteractiveFeatures.Forms.PKCS1(signConstruct.SignFile, signConstruct.Password);

                PdfSign = new Aspose.Pdf.Facades.PdfFileSignature(PdfDocument);

                // With ISSignImage set, SignImage becomes the signature's appearance.
                if (signConstruct.ISSignImage)
                {
                    PdfSign.SignatureAppearance = signConstruct.SignImage;
                }

                PdfSign.Sign(signConstruct.Page, signConstruct.SignReason, signConstruct.SignContact, signConstruct.SignLocation, status, // Sign Appearance property 
                             rect, // Rectangle describing field location and dimensions 
                             field);

            }


            // Same steps as the PKCS1 branch, with a PKCS7 signature object.
            if (signConstruct.SignatureType == SignatureType.PKCS7)
            {
                bool status = signConstruct.Visible;
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(signConstruct.X, signConstruct.Y, signConstruct.Width, signConstruct.Height);
                Aspose.Pdf.InteractiveFeatures.Forms.PKCS7 field = new Aspose.Pdf.InteractiveFeatures.Forms.PKCS7(signConstruct.SignFile, signConstruct.Password);

                PdfSign = new Aspose.Pdf.Facades.PdfFileSignature(PdfDocument);

                if (signConstruct.ISSignImage)
                {
                    PdfSign.SignatureAppearance = signConstruct.SignImage;
                }

                PdfSign.Sign(signConstruct.Page, signConstruct.SignReason, signConstruct.SignContact, signConstruct.SignLocation, status, // Sign Appearance property 
                             rect, // Rectangle describing field location and dimensions 
                             field);
            }

            // Same steps again, with a detached PKCS7 signature object.
            if (signConstruct.SignatureType == SignatureType.PKCS7Detached)
            {
                bool status = signConstruct.Visible;
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(signConstruct.X, signConstruct.Y, signConstruct.Width, signConstruct.Height);
                Aspose.Pdf.InteractiveFeatures.Forms.PKCS7Detached field = new Aspose.Pdf.InteractiveFeatures.Forms.PKCS7Detached(signConstruct.SignFile, signConstruct.Password);

                PdfSign = new Aspose.Pdf.Facades.PdfFileSignature(PdfDocument);

                if (signConstruct.ISSignImage)
                {
                    PdfSign.SignatureAppearance = signConstruct.SignImage;
                }

                PdfSign.Sign(signConstruct.Page, signConstruct.SignReason, signConstruct.SignContact, signConstruct.SignLocation, status, // Sign Appearance property 
                             rect, // Rectangle describing field location and dimensions 
                             field);
            }

        }

        /// <summary>
        /// Builds one row for SignatureName: "YES" or "No" for verification and whole-document
        /// coverage, plus reason, location, date, signer, contact and revision. FileName is
        /// Construct.PDF. The facade is local, so PdfSign and the save path are not affected.
        /// </summary>
        public DataSet Verify(string SignatureName)
        {
            string path = Construct.PDF;

            // The column names match GetSignature's, so rows from both methods can be read the
            // same way.
            DataSet dataSet = new DataSet("FileName", "SignatureName", "Verify", "SignatureReason", "SignatureLocation", "SignatureDateTime", "SignerName", "ContectInfo", "CoversWholeDocument", "Revision");

            bool isVerify = false;
            string Verify = "YES";
            string reason = String.Empty;
            string location = string.Empty;
            DateTime date;
            string signerName = string.Empty;
            string contactInfo = string.Empty;
            bool wholeDocument = false;
            string ifCovers = "YES";
            int revision;

            //Create PdfFileSignature object
            Aspose.Pdf.Facades.PdfFileSignature signature = new Aspose.Pdf.Facades.PdfFileSignature(PdfDocument);
            //Verify the signature name
            isVerify = signature.VerifySignature(SignatureName);

            if (!isVerify)
            {
                Verify = "No";
            }

            reason = signature.GetReason(SignatureName);

            location = signature.GetLocation(SignatureName);

            date = signature.GetDateTime(SignatureName);

            signerName = signature.GetSignerName(SignatureName);

            contactInfo = signature.GetContactInfo(SignatureName);

            wholeDocument = signature.IsCoversWholeDocument(SignatureName);

            if (!wholeDocument)
            {
                ifCovers = "No";
            }

            revision = signature.GetRevision(SignatureName);

            // The date is turned into text with DateTime.ToString, so its format follows the
            // current culture.
            dataSet.Rows.Add(dataSet.CreateRow(path, SignatureName, Verify, reason, location, date.ToString(), signerName, contactInfo, ifCovers, revision.ToString()));

            return dataSet;
        }

        /// <summary>
        /// Builds the same row as Verify, once for each signature name found in the document. A
        /// document with no signatures gives a DataSet with columns and no rows.
        /// </summary>
        public DataSet GetSignature()
        {
            string path = Construct.PDF;
            DataSet dataSet = new DataSet("FileName", "SignatureName", "Verify", "SignatureReason", "SignatureLocation", "SignatureDateTime", "SignerName", "ContectInfo", "CoversWholeDocument", "Revision");

            bool isVerify = false;
            string Verify = "YES";
            string reason = String.Empty;
            string location = string.Empty;
            DateTime date;
            string signerName = string.Empty;
            string contactInfo = string.Empty;
            bool wholeDocument = false;
            string ifCovers = "YES";
            int revision;
            string SignatureName = string.Empty;
            Aspose.Pdf.Facades.PdfFileSignature signature = new Aspose.Pdf.Facades.PdfFileSignature(PdfDocument);

            System.Collections.IList signatures = signature.GetSignNames();
            for (int i = 0; i < signatures.Count; i++)
            {
                // Both flags are reset to "YES" on each pass, so a "No" from an earlier signature
                // does not carry over.
                Verify = "YES";
                ifCovers = "YES";
                SignatureName = (string)signatures[i];
                isVerify = signature.VerifySignature(SignatureName);

                if (!isVerify)
                {
                    Verify = "No";
                }

                reason = signature.GetReason(SignatureName);

                location = signature.GetLocation(SignatureName);

                date = signature.GetDateTime(SignatureName);

                signerName = signature.GetSignerName(SignatureName);

                contactInfo = signature.GetContactInfo(SignatureName);

                wholeDocument = signature.IsCoversWholeDocument(SignatureName);

                if (!wholeDocument)
                {
                    ifCovers = "No";
                }

                revision = signature.GetRevision(SignatureName);

                dataSet.Rows.Add(dataSet.CreateRow(path, SignatureName, Verify, reason, location, date.ToString(), signerName, contactInfo, ifCovers, revision.ToString()));


            }






            return dataSet;

        }

        #endregion Digital Signing

        #region Attachment Information

        /// <summary>
        /// One row per embedded file, holding the name part of its file name and its description. A
        /// document with no attachments gives no rows.
        /// </summary>
        public DataSet GetAttachmentsInfo()
        {
            DataSet dataSet = new DataSet("File", "Description");



            foreach (FileSpecification fileSpecification in PdfDocument.EmbeddedFiles)
            {
                string file = System.IO.Path.GetFileName(fileSpecification.Name);

                dataSet.Rows.Add(dataSet.CreateRow(file, fileSpecification.Description));
            }


            return dataSet;
        }

        #endregion Attachment Information

        #region PDF Info

        /// <summary>
        /// Reads metadata through a local PdfFileInfo facade and returns it as a single row. The
        /// dates go through GetDateFormatted, and the three flags are "YES" or "No".
        /// </summary>
        public DataSet GetPDFInfo()
        {
            Aspose.Pdf.Facades.PdfFileInfo info = new Aspose.Pdf.Facades.PdfFileInfo(PdfDocument);
            // Fourteen columns, in the order of the single row added below.
            DataSet dataSet = new DataSet("File", "Title", "Author", "Subject", "Keywords", "CreationDate", "ModificationDate", "Application",
                                         "NumberOfPages", "Producer","PdfVersion", "IsValidPDF", "IsEncrypted", "IsSign");

            string File = Construct.PDF;
            string Title = info.Title;
            string author = info.Author;
            string subject = info.Subject;
            string keywords = info.Keywords;
            string creationDate = info.CreationDate;
            string modifiyDate = info.ModDate;
            string application = info.Creator;
            string numberofpages = info.NumberOfPages.ToString();
            string producer = info.Producer;
            string pdfVersion = info.GetPdfVersion();
            // The flags start at "YES" and are lowered to "No" by the checks below.
            string isvalidPDF = "YES";
            string isEncrypted = "YES";
            string isSign = "YES";
            string creation = GetDateFormatted(creationDate);
           string modifiy  = GetDateFormatted(modifiyDate);

            if (!info.IsPdfFile)
            {
                isvalidPDF = "No";
            }

            if (!info.IsEncrypted)
            {
                isEncrypted = "No";
            }
            // The document counts as signed when it has at least one signature name.
            Aspose.Pdf.Facades.PdfFileSignature pdfSign = new Aspose.Pdf.Facades.PdfFileSignature(PdfDocument);
            System.Collections.IList signatures = pdfSign.GetSignNames();

            if (signatures.Count == 0)
            {

                isSign = "No";
            }
            

            dataSet.Rows.Add(dataSet.CreateRow(File, Title, author, subject, keywords, creation, modifiy, application, 
                                                numberofpages, producer,pdfVersion, isvalidPDF,isEncrypted, isSign));

            return dataSet;
        }
      
        /// <summary>
        /// Expects a PDF date string "D:YYYYMMDDHHmmSS…" and returns "MM/DD/YYYY HH:mm:SS AM|PM".
        /// The hour stays in 24-hour form: "14" gives "14:…PM" and "09" gives "09:…AM". Any
        /// failure, such as null, a string shorter than 16 characters or a non-numeric hour, is
        /// swallowed and yields an empty string.
        /// </summary>
        public  string GetDateFormatted(string date)
        {
            string dateFormatted = string.Empty;
            try {
                // Index 2 skips the two-character "D:" prefix, and each later field follows at a
                // fixed offset.
                string year = date.Substring(2,4);
                string month = date.Substring(6,2);
                string day = date.Substring(8,2); 
                string hour = date.Substring(10,2);
                string minute = date.Substring(12,2);
                string second = date.Substring(14,2);
                string time = "PM";

                if(Convert.ToInt32(hour) < 12)
                {
                    time = "AM";
                }

                dateFormatted = string.Format("{0}/{1}/{2} {3}:{4}:{5} {6}",month,day,year,hour,minute,second,time);


            }
            catch(Exception )
            {

            }



            return dateFormatted;




        }

        #endregion PDF Info

        #region Remove Signature

        /// <summary>
        /// An empty or null name removes every signature; otherwise only the named one is removed.
        /// The result is saved to Construct.PDF at once through a local facade, independently of
        /// Save and EndSession.
        /// </summary>
        public void RemoveSignature(string signatureName)
        {
            Aspose.Pdf.Facades.PdfFileSignature pdfSign = new Aspose.Pdf.Facades.PdfFileSignature(PdfDocument);

            if (string.IsNullOrEmpty(signatureName))
            {
                // The names are read into a list before the loop, and the loop then removes each
                // name in that list.
                System.Collections.IList lSigns = pdfSign.GetSignNames();
                for (int i = 0; i < lSigns.Count; i++)
                {
                    pdfSign.RemoveSignature((string)lSigns[i]);
                }
            }
            else
            {
                pdfSign.RemoveSignature(signatureName);
            }


            pdfSign.Save(Construct.PDF);
        }


        #endregion Remove Signature

        #region Encrypt & Decrypt



        /// <summary>
        /// Starts from ForbidAll and opens permissions only when IsSetPermission is set. The owner
        /// password then comes from PermissionPassword, and it is empty otherwise. EndSession
        /// writes through the facade kept in fileSecurity, so the encryption reaches disk only at
        /// session end.
        /// </summary>
        public void Encrypt(EncryptionConstruct encryptConstruct)
        {
            Aspose.Pdf.Facades.DocumentPrivilege documentPrivilege = Aspose.Pdf.Facades.DocumentPrivilege.ForbidAll;

            string userPassword = encryptConstruct.OpenPassword;
            string ownerPassword = string.Empty;

            if (encryptConstruct.IsSetPermission)
            {
                ownerPassword = encryptConstruct.PermissionPassword;

                // Each enum value maps to a numeric level, and a value outside the listed cases
                // leaves ForbidAll's level in place.
                switch (encryptConstruct.PrintAllow)
                {
                    case PrintAllow.None:
                        documentPrivilege.PrintAllowLevel = 0;
                        break;
                    case PrintAllow.Low:
                        documentPrivilege.PrintAllowLevel = 1;
                        break;
                    case PrintAllow.High:
                        documentPrivilege.PrintAllowLevel = 2;
                        break;
                }

                switch (encryptConstruct.ChangeAllow)
                {
                    case ChangeAllow.None:
                        documentPrivilege.ChangeAllowLevel = 0;
                        break;
                    case ChangeAllow.IDR:
                        documentPrivilege.ChangeAllowLevel = 1;
                        break;
                    case ChangeAllow.FillForm:
                        documentPrivilege.ChangeAllowLevel = 2;
                        break;
                    case ChangeAllow.Comment:
                        documentPrivilege.ChangeAllowLevel = 3;
                        break;
                    case ChangeAllow.Extract:
                        documentPrivilege.ChangeAllowLevel = 4;
                        break;

                }

                // Only Text (1) and Copy (2) change the copy level; any other value keeps
                // ForbidAll's.
                switch (encryptConstruct.CopyAllow)
                {
                    case CopyAllow.Text:
                        documentPrivilege.CopyAllowLevel = 1;
                        break;
                    case CopyAllow.Copy:
                        documentPrivilege.CopyAllowLevel = 2;
                        break;

                }



            }



            fileSecurity = new Aspose.Pdf.Facades.PdfFileSecurity(PdfDocument);
            // Uses AES at 256 or 128 bits, or RC4 at 40 or 128 bits. For any other level
            // EncryptFile is not called, yet fileSecurity is set, so EndSession still writes
            // through it.
            switch (encryptConstruct.EncryptionLevel)
            {
                case EncryptionLevel.AES256:
                    fileSecurity.EncryptFile(userPassword, ownerPassword, documentPrivilege, Aspose.Pdf.Facades.KeySize.x256, Aspose.Pdf.Facades.Algorithm.AES);
                    break;

                case EncryptionLevel.AES128:
                    fileSecurity.EncryptFile(userPassword, ownerPassword, documentPrivilege, Aspose.Pdf.Facades.KeySize.x128, Aspose.Pdf.Facades.Algorithm.AES);
                    break;

                case EncryptionLevel.RC40:
                    fileSecurity.EncryptFile(userPassword, ownerPassword, documentPrivilege, Aspose.Pdf.Facades.KeySize.x40, Aspose.Pdf.Facades.Algorithm.RC4);
                    break;

                case EncryptionLevel.RC128:
                    fileSecurity.EncryptFile(userPassword, ownerPassword, documentPrivilege, Aspose.Pdf.Facades.KeySize.x128, Aspose.Pdf.Facades.Algorithm.RC4);
                    break;
            }
        }

        /// <summary>
        /// Removes encryption from the in-memory document, and the change reaches disk when the
        /// document is saved. CreateSession refuses an encrypted file without a password, so this
        /// follows a session opened with one.
        /// </summary>
        public void Decrypt()
        {

            PdfDocument.Decrypt();

        }


        #endregion Encrypt & Decrypt

        #region Save & Close

        /// <summary>
        /// Writes the session document without ending the session. Save writes to Construct.PDF,
        /// and SaveAs writes to PDFClosingContruct.PDF in the format chosen by its extension.
        /// PdfForm is the only facade consulted.
        /// </summary>
        public void Save(PDFClosingContruct PDFClosingContruct)
        {

            if (PDFClosingContruct.PDFEndSessionSave == PDFEndSessionSave.Save)
            {
                if (PdfForm != null)
                {
                    PdfForm.Save();
                }

                PdfDocument.Save(Construct.PDF);
            }

            if (PDFClosingContruct.PDFEndSessionSave == PDFEndSessionSave.SaveAs)
            {
                if (PdfForm != null)
                {
                    PdfForm.Save();
                }

                string destination = PDFClosingContruct.PDF;
                string extension = System.IO.Path.GetExtension(destination);

                // Extensions are compared without regard to case. ".pdf", ".doc" and ".html" are
                // handled, and any other extension writes nothing.
                if (extension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
                {
                    PdfDocument.Save(PDFClosingContruct.PDF);
                }

                if (extension.Equals(".doc", StringComparison.InvariantCultureIgnoreCase))
                {
                    PdfDocument.Save(PDFClosingContruct.PDF, Aspose.Pdf.SaveFormat.Doc);

                }

                if (extension.Equals(".html", StringComparison.InvariantCultureIgnoreCase))
                {
                    PdfDocument.Save(PDFClosingContruct.PDF, Aspose.Pdf.SaveFormat.Html);
                }
            }
        }

        /// <summary>
        /// For ExistingFile, every facade that was created writes the file, in the order form,
        /// signature, security; the document itself is saved directly only when none exist. For
        /// NewFile the save choice is not read, and the file is written to Construct.PDF.
        /// Everything is then released.
        /// </summary>
        public void EndSession(PDFClosingContruct PDFClosingContruct)
        {
            if (Construct.PDFSessionType == PDFSessionType.ExistingFile)
            {
                if (PDFClosingContruct.PDFEndSessionSave == PDFEndSessionSave.Save)
                {
                    if (PdfForm != null)
                    {
                        PdfForm.Save(Construct.PDF);

                    }
                    if (PdfSign != null)
                    {
                        PdfSign.Save(Construct.PDF);
                    }

                    if (fileSecurity != null)
                    {
                        fileSecurity.Save(Construct.PDF);

                    }

                    if ((PdfForm == null && PdfSign == null) && fileSecurity == null)
                    {

                        PdfDocument.Save(Construct.PDF);
                    }

                }

                // SaveAs sends facade saves to PDFClosingContruct.PDF whatever its extension. The
                // extension decides the format only on the direct-save path below.
                if (PDFClosingContruct.PDFEndSessionSave == PDFEndSessionSave.SaveAs)
                {

                    if (PdfForm != null)
                    {
                        PdfForm.Save(PDFClosingContruct.PDF);

                    }
                    if (PdfSign != null)
                    {
                        PdfSign.Save(PDFClosingContruct.PDF);
                    }

                    if (fileSecurity != null)
                    {
                        fileSecurity.Save(PDFClosingContruct.PDF);

                    }


                    if ((PdfForm == null && PdfSign == null) && fileSecurity == null)
                    {
                        string destination = PDFClosingContruct.PDF;
                        string extension = System.IO.Path.GetExtension(destination);

                        if (extension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
                        {
                            PdfDocument.Save(PDFClosingContruct.PDF);
                        }

                        if (extension.Equals(".doc", StringComparison.InvariantCultureIgnoreCase))
                        {
                            PdfDocument.Save(PDFClosingContruct.PDF, Aspose.Pdf.SaveFormat.Doc);
                        }

                        if (extension.Equals(".html", StringComparison.InvariantCultureIgnoreCase))
                        {
                            PdfDocument.Save(PDFClosingContruct.PDF, Aspose.Pdf.SaveFormat.Html);
                        }

                    }



                }
            }


            // A new-file session is saved to its own path even when SaveAs was requested.
            if (Construct.PDFSessionType == PDFSessionType.NewFile)
            {
                if (PdfForm != null)
                {
                    PdfForm.Save(Construct.PDF);

                }
                if (PdfSign != null)
                {
                    PdfSign.Save(Construct.PDF);
                }

                if (fileSecurity != null)
                {
                    fileSecurity.Save(Construct.PDF);

                }

                if ((PdfForm == null && PdfSign == null) && fileSecurity == null)
                {

                    PdfDocument.Save(Construct.PDF);
                }
            }



            // Releases the objects after saving. PdfSign is closed rather than disposed, and
            // fileStamp is left to Dispose.
            if (PdfForm != null) { PdfForm.Dispose(); }

            if (InsertDocument != null) { InsertDocument.Dispose(); }
            if (MergeDocument != null) { MergeDocument.Dispose(); }

            if (PdfSign != null) { PdfSign.Close(); }

            if (fileSecurity != null) { fileSecurity.Dispose(); }





            if (PdfDocument != null) { PdfDocument.Dispose(); }


        }

        /// <summary>
        /// Clean up resources.
        /// </summary>
        public void Dispose()
        {

            // Releases every object this class opened, including fileStamp, whether or not
            // EndSession ran; null fields are skipped.
            if (PdfForm != null) { PdfForm.Dispose(); }

            if (MergeDocument != null) { MergeDocument.Dispose(); }
            if (InsertDocument != null) { InsertDocument.Dispose(); }
            if (PdfDocument != null) { PdfDocument.Dispose(); }

            if (PdfSign != null) { PdfSign.Dispose(); }
            if (fileStamp != null) { fileStamp.Dispose(); }

            if (fileSecurity != null) { fileSecurity.Dispose(); }
        }




        #endregion Save & Close
    }
}

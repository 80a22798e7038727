/*
 * Holds one Aspose.Pdf document for a session and edits it in place: attachments, page deletion,
 * merging and insertion, stamps, headers and footers, text and image extraction, text search and
 * replace, splitting, form fields, signatures, annotations and encryption. CreateSession must run
 * first, because it sets Construct and PdfDocument and every other method reads them. Some
 * operations keep a facade object in a field (PdfForm, PdfSign, fileSecurity), and Save checks
 * those fields to decide which object writes the file. EndSession calls Save and then Dispose.
 * Query methods return rows in the project's DataSet type, each with a fixed list of string column
 * names.
 */
using Aspose.Pdf;
using Aspose.Pdf.Annotations;
using Aspose.Pdf.Devices;
using Aspose.Pdf.Facades;
using Aspose.Pdf.Text;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Constructs;
using BelveNex.Plugins.Types;
using BelveNex.Plugins.Utilities;
using BelveNex.Resources.Plugins.File;
using BelveNex.Utilities.v11;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
namespace BelveNex.Plugins.File.Utility
{
  /// <summary>
  /// One instance serves one session; its fields carry the open document and facades from call to
  /// call, so the methods depend on the state left by the earlier ones.
  /// </summary>
  public class PdfClient : PdfBase, IDisposable
  {
    /// <summary>
    /// The working document that every edit goes to; for a NewFile session it is reopened from the
    /// file written at creation.
    /// </summary>
    private Aspose.Pdf.Document PdfDocument;
    /// <summary>
    /// Source document of the latest Merge call, held in a field so that Dispose can release it;
    /// each Merge call replaces the reference.
    /// </summary>
    private Aspose.Pdf.Document MergeDocument;
    /// <summary>
    /// Source document of the latest PDF Insert call, held in a field so that Dispose can release
    /// it.
    /// </summary>
    private Aspose.Pdf.Document InsertDocument;
    /// <summary>
    /// Set by FillAcroFormField and FlattenAcroFormFieldInfo; while it is non-null, Save writes
    /// through this form instead of calling PdfDocument.Save.
    /// </summary>
    private Form PdfForm;
    /// <summary>
    /// Set anew by each Stamp call; Dispose releases it, and Save does not check it.
    /// </summary>
    private PdfFileStamp fileStamp;
    /// <summary>
    /// Set by Sign; while it is non-null, Save writes through it and skips PdfDocument.Save.
    /// </summary>
    private PdfFileSignature PdfSign;
    /// <summary>
    /// Set by Encrypt; while it is non-null, Save writes through it and skips PdfDocument.Save.
    /// </summary>
    private PdfFileSecurity fileSecurity;
    /// <summary>
    /// Makes a second Dispose call, such as one after EndSession, return at once.
    /// </summary>
    private bool _isDisposed;
    /// <summary>
    /// Session settings; its PDF path is the default save target, the base for Split file names and
    /// the FileName column of the signature and info tables.
    /// </summary>
    public PDFConfigContruct Construct { get; private set; }

    /// <summary>
    /// Opens or creates PdfDocument according to the session type; for a session type that is
    /// neither ExistingFile nor NewFile, it stores the construct and leaves PdfDocument unset.
    /// </summary>
    public void CreateSession(PDFConfigContruct construct)
    {
      Construct = construct;
      if (Construct.PDFSessionType == PDFSessionType.ExistingFile)
      {
        if (!string.IsNullOrEmpty(Construct.Password))
        {
          // When a password is given, the document opens with it and no encryption check follows.
          PdfDocument = new Aspose.Pdf.Document(Construct.PDF, Construct.Password);
        }
        else
        {
          PdfDocument = new Aspose.Pdf.Document(Construct.PDF);
          // Without a password, an encrypted file is refused with SessionNotValid.
          if (PdfDocument.IsEncrypted)
            throw new ActivityException(PDFError.SessionNotValid, R.EncryptedFile);
        }
      }
      else
      {
        if (Construct.PDFSessionType != PDFSessionType.NewFile)
          return;
        PdfDocument = new Aspose.Pdf.Document();
        // CreateEmpty true writes a document with no pages; false adds a single blank page before
        // the first save.
        if (!Construct.CreateEmpty)
          PdfDocument.Pages.Add();
        // The new document is written to Construct.PDF at once, then disposed and reopened from
        // that file, so the session continues on a file-backed document just as an ExistingFile
        // session does.
        PdfDocument.Save(Construct.PDF);
        PdfDocument?.Dispose();
        PdfDocument = new Aspose.Pdf.Document(Construct.PDF);
      }
    }

    /// <summary>
    /// Embeds each listed path as a document-level attachment and gives all of them the same
    /// description; paths that do not exist are skipped without an error.
    /// </summary>
    public void AddAttachments(List<string> fileList, string description)
    {
      foreach (string file in fileList)
      {
        if (System.IO.File.Exists(file))
        {
          // The stream is closed at the end of each iteration, after the file specification has
          // been added to EmbeddedFiles.
          using (FileStream fileStream = System.IO.File.Open(file, FileMode.Open))
          {
            // Only the file name, without its folder, becomes the attachment name.
            string fileName = Path.GetFileName(file);
            FileSpecification fileSpecification = new FileSpecification(fileStream, fileName, description);
            PdfDocument.EmbeddedFiles.Add(fileSpecification);
          }
        }
      }
    }

    /// <summary>
    /// Removes attachments of both kinds: document-level embedded files and FileAttachment
    /// annotations on pages. All removes every one of them; any other value removes only those
    /// whose names are in the comma-separated list.
    /// </summary>
    public void DeleteAttachments(AttachmentType attachmentType, string files)
    {
      if (attachmentType == AttachmentType.All)
      {
        PdfDocument.EmbeddedFiles.Delete();
        foreach (Page page in PdfDocument.Pages)
        {
          // ToList takes a snapshot first, so deleting annotations does not change the collection
          // being iterated.
          foreach (Aspose.Pdf.Annotations.Annotation annotation in page.Annotations.Where<Aspose.Pdf.Annotations.Annotation>(a => a.AnnotationType == Aspose.Pdf.Annotations.AnnotationType.FileAttachment).ToList<Aspose.Pdf.Annotations.Annotation>())
            page.Annotations.Delete(annotation);
        }
      }
      else
      {
        // A selective delete with a blank list throws ArgumentNullException named Attachments
        // before anything is removed.
        if (string.IsNullOrWhiteSpace(files))
          throw new ArgumentNullException("Attachments");
        // Names are split on commas without trimming, so "a.txt, b.txt" yields " b.txt", which
        // matches no attachment; names must be given as "a.txt,b.txt".
        List<string> fileNames = new List<string>(files.Split(','));
        // The snapshot lets entries be deleted while the loop runs.
        foreach (FileSpecification embeddedFile in PdfDocument.EmbeddedFiles.ToList<FileSpecification>())
        {
          // Matching uses only the file-name part of UnicodeName, but the delete uses the full
          // UnicodeName, which is the key in EmbeddedFiles.
          string fileName = Path.GetFileName(embeddedFile.UnicodeName);
          if (fileNames.Contains(fileName))
            PdfDocument.EmbeddedFiles.Delete(embeddedFile.UnicodeName);
        }
        foreach (Page page in PdfDocument.Pages)
        {
          foreach (Aspose.Pdf.Annotations.Annotation annotation in page.Annotations.Where<Aspose.Pdf.Annotations.Annotation>(a => a.AnnotationType == Aspose.Pdf.Annotations.AnnotationType.FileAttachment).ToList<Aspose.Pdf.Annotations.Annotation>())
          {
            FileAttachmentAnnotation attachmentAnnotation = (FileAttachmentAnnotation) annotation;
            // Annotation attachments are matched by the file-name part of their UnicodeName, the
            // same rule as for embedded files.
            if (fileNames.Contains(Path.GetFileName(attachmentAnnotation.File.UnicodeName)))
              page.Annotations.Delete(annotation);
          }
        }
      }
    }

    /// <summary>
    /// Writes attachments into folder, embedded files first and then annotation attachments page by
    /// page, each through WriteFileSpecToFolder with the chosen save mode. Any exception is
    /// rethrown as an ActivityException with SessionNotValid.
    /// </summary>
    public void ExtractAttachments(
      string folder,
      AttachmentType attachmentType,
      string files,
      SaveMode saveMode)
    {
      try
      {
        foreach (FileSpecification embeddedFile in PdfDocument.EmbeddedFiles)
        {
          if (attachmentType == AttachmentType.All)
          {
            WriteFileSpecToFolder(embeddedFile, folder, saveMode);
          }
          else
          {
            // The name list is rebuilt for each attachment; with a selective type and a null files
            // string, Split throws, and the catch below rewraps that error with its own message.
            List<string> fileNames = new List<string>(files.Split(','));
            // Embedded files fall back to Name when UnicodeName is null; the annotation branch
            // below uses UnicodeName only.
            if (fileNames.Contains(Path.GetFileName(embeddedFile.UnicodeName ?? embeddedFile.Name)))
              WriteFileSpecToFolder(embeddedFile, folder, saveMode);
          }
        }
        foreach (Page page in PdfDocument.Pages)
        {
          foreach (Aspose.Pdf.Annotations.Annotation annotation in page.Annotations.Where<Aspose.Pdf.Annotations.Annotation>(a => a.AnnotationType == Aspose.Pdf.Annotations.AnnotationType.FileAttachment))
          {
            FileAttachmentAnnotation attachmentAnnotation = (FileAttachmentAnnotation) annotation;
            if (attachmentType == AttachmentType.All)
            {
              WriteFileSpecToFolder(attachmentAnnotation.File, folder, saveMode);
            }
            else
            {
              List<string> fileNames = new List<string>(files.Split(','));
              if (fileNames.Contains(Path.GetFileName(attachmentAnnotation.File.UnicodeName)))
                WriteFileSpecToFolder(attachmentAnnotation.File, folder, saveMode);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Failures whose message contains "Value cannot be null" become "Attached File not
        // found."; all others keep their original message.
        if (ex.Message.Contains("Value cannot be null"))
          throw new ActivityException(PDFError.SessionNotValid, "Attached File not found.");
        throw new ActivityException(PDFError.SessionNotValid, ex.Message);
      }
    }

    /// <summary>
    /// Writes one attachment's bytes into folder under its file name, using UnicodeName or else
    /// Name. A specification without Contents writes nothing. DoNotSave keeps an existing file,
    /// Unique picks a new name through FileHelper.GetUniqueFileName, and every other mode
    /// overwrites because the stream opens with FileMode.Create.
    /// </summary>
    private void WriteFileSpecToFolder(
      FileSpecification fileSpecification,
      string folder,
      SaveMode saveMode)
    {
      if (fileSpecification.Contents == null)
        return;
      // The buffer is sized from the stream length and filled by a single Read call.
      byte[] buffer = new byte[fileSpecification.Contents.Length];
      fileSpecification.Contents.Read(buffer, 0, buffer.Length);
      string filePath = Path.Combine(folder, Path.GetFileName(fileSpecification.UnicodeName ?? fileSpecification.Name));
      // The contents are read before this check, so a DoNotSave skip still reads the stream.
      if (saveMode == SaveMode.DoNotSave && System.IO.File.Exists(filePath))
        return;
      if (saveMode == SaveMode.Unique)
        filePath = FileHelper.GetUniqueFileName(filePath);
      using (FileStream fileStream = new FileStream(filePath, FileMode.Create))
        fileStream.Write(buffer, 0, buffer.Length);
    }

    /// <summary>
    /// Deletes the given page numbers, which are 1-based as in all Aspose.Pdf page collections.
    /// </summary>
    public void DeltePages(List<int> pageNo) => PdfDocument.Pages.Delete(pageNo.ToArray());

    /// <summary>
    /// Opens the given file, with the password only when it is non-empty, and appends all of its
    /// pages to the end of PdfDocument.
    /// </summary>
    public void Merge(string file, string password)
    {
      if (!string.IsNullOrEmpty(password))
        MergeDocument = new Aspose.Pdf.Document(file, password);
      else
        MergeDocument = new Aspose.Pdf.Document(file);
      PdfDocument.Pages.Add(MergeDocument.Pages);
    }

    /// <summary>
    /// Builds one facade stamp whose content depends on StampType: formatted text, an image sized
    /// to Width by Height, or page PageIndex of another PDF. Position, rotation and background flag
    /// are then set, and the stamp is added through a new PdfFileStamp bound to PdfDocument.
    /// </summary>
    public void Stamp(StampContruct stampConstruct)
    {
      fileStamp = new PdfFileStamp(PdfDocument);
      Aspose.Pdf.Facades.Stamp stamp = new Aspose.Pdf.Facades.Stamp();
      if (stampConstruct.StampType == StampType.Text)
      {
        // Colors are looked up by name; an unknown name gives a color whose ARGB parts are all
        // zero.
        System.Drawing.Color foreground = System.Drawing.Color.FromName(stampConstruct.ColorForground);
        System.Drawing.Color background = System.Drawing.Color.FromName(stampConstruct.ColorBackground);
        // The text is laid out with Identity_h encoding in the given font and size.
        stamp.BindLogo(new FormattedText(stampConstruct.StampText, foreground, background, stampConstruct.Font, Aspose.Pdf.Facades.EncodingType.Identity_h, true, stampConstruct.Size));
      }
      if (stampConstruct.StampType == StampType.ImageStamp)
      {
        stamp.BindImage(stampConstruct.ImageFile);
        stamp.SetImageSize(stampConstruct.Width, stampConstruct.Height);
      }
      if (stampConstruct.StampType == StampType.TemplatePDF)
        stamp.BindPdf(stampConstruct.PDFFile, stampConstruct.PageIndex);
      // Left and Top from the construct become the stamp origin.
      stamp.SetOrigin(stampConstruct.Left, stampConstruct.Top);
      stamp.Rotation = stampConstruct.Rotate;
      stamp.IsBackground = stampConstruct.Background;
      // Only Custom page selection sets stamp.Pages, copying pageInt into an array in list order;
      // other page types leave stamp.Pages unset.
      if (stampConstruct.PageType == PageType.Custom)
      {
        int[] pageNumbers = new int[stampConstruct.pageInt.Count];
        for (int index = 0; index < stampConstruct.pageInt.Count; ++index)
          pageNumbers[index] = stampConstruct.pageInt[index];
        stamp.Pages = pageNumbers;
      }
      fileStamp.AddStamp(stamp);
    }

    /// <summary>
    /// Adds a single text or image stamp to every page as a header or footer; HFType chooses the
    /// kind, and other values add nothing.
    /// </summary>
    public void AddHeaderFooter(HeaderFooterContruct hfConstruct)
    {
      switch (hfConstruct.HFType)
      {
        case HeaderFooterType.Text:
          TextStamp textStamp = new TextStamp(hfConstruct.HeaderText);
          switch (hfConstruct.HeaderFooter)
          {
            case BelveNex.Plugins.File.Actions.HeaderFooter.Header:
              // A header takes its top margin from CenterMargin; a footer takes its bottom margin
              // from BottomMargin.
              textStamp.TopMargin = hfConstruct.CenterMargin;
              textStamp.VerticalAlignment = VerticalAlignment.Top;
              break;
            case BelveNex.Plugins.File.Actions.HeaderFooter.Footer:
              textStamp.BottomMargin = hfConstruct.BottomMargin;
              textStamp.VerticalAlignment = VerticalAlignment.Bottom;
              break;
          }
          // An alignment value outside Center, Left and Right leaves the stamp's own horizontal
          // alignment unchanged.
          switch (hfConstruct.HorizontalAlignment)
          {
            case BelveNex.Plugins.File.Actions.HorizontalAlignment.Center:
              textStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center;
              break;
            case BelveNex.Plugins.File.Actions.HorizontalAlignment.Left:
              textStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Left;
              break;
            case BelveNex.Plugins.File.Actions.HorizontalAlignment.Right:
              textStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Right;
              break;
          }
          // The font is looked up by name through FontRepository.FindFont.
          textStamp.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont(hfConstruct.Font);
          textStamp.TextState.FontSize = hfConstruct.Size;
          // Colors come from names, with the same all-zero result for unknown names as in Stamp.
          System.Drawing.Color foreground = System.Drawing.Color.FromName(hfConstruct.ColorForground);
          System.Drawing.Color background = System.Drawing.Color.FromName(hfConstruct.ColorBackground);
          textStamp.TextState.ForegroundColor = Aspose.Pdf.Color.FromRgb(foreground);
          textStamp.TextState.BackgroundColor = Aspose.Pdf.Color.FromRgb(background);
          // The same stamp object is added to each page in turn.
          foreach (Page page in PdfDocument.Pages)
            page.AddStamp(textStamp);
          break;
        case HeaderFooterType.Image:
          // The image stamp gets its size from Width and Height and then uses the same header,
          // footer and alignment rules as the text stamp.
          ImageStamp imageStamp = new ImageStamp(hfConstruct.ImageFile);
          imageStamp.Width = hfConstruct.Width;
          imageStamp.Height = hfConstruct.Height;
          switch (hfConstruct.HeaderFooter)
          {
            case BelveNex.Plugins.File.Actions.HeaderFooter.Header:
              imageStamp.TopMargin = hfConstruct.CenterMargin;
              imageStamp.VerticalAlignment = VerticalAlignment.Top;
              break;
            case BelveNex.Plugins.File.Actions.HeaderFooter.Footer:
              imageStamp.BottomMargin = hfConstruct.BottomMargin;
              imageStamp.VerticalAlignment = VerticalAlignment.Bottom;
              break;
          }
          switch (hfConstruct.HorizontalAlignment)
          {
            case BelveNex.Plugins.File.Actions.HorizontalAlignment.Center:
              imageStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center;
              break;
            case BelveNex.Plugins.File.Actions.HorizontalAlignment.Left:
              imageStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Left;
              break;
            case BelveNex.Plugins.File.Actions.HorizontalAlignment.Right:
              imageStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Right;
              break;
          }
          foreach (Page page in PdfDocument.Pages)
            page.AddStamp(imageStamp);
          break;
      }
    }

    /// <summary>
    /// Dispatches on ExtractPDF: TextFile writes plain text, Page writes a new PDF of the chosen
    /// pages, Image saves embedded pictures one file each, and MultipageTiff renders pages into a
    /// single TIFF. filePath is used only to name the image files; all other outputs go to
    /// PDFDestinationExtract.
    /// </summary>
    public void Extract(ExtractConstruct extractConstruct, string filePath)
    {
      if (extractConstruct.ExtractPDF == ExtractPDF.TextFile)
      {
        string destinationExtract = extractConstruct.PDFDestinationExtract;
        string text = string.Empty;
        // A page type other than All or Custom leaves text empty, so an empty file is written.
        switch (extractConstruct.PageType)
        {
          case PageType.All:
            TextAbsorber textAbsorber1 = new TextAbsorber();
            // Pure formatting mode asks the absorber for plain text without layout padding.
            textAbsorber1.ExtractionOptions = new Aspose.Pdf.Text.TextExtractionOptions(Aspose.Pdf.Text.TextExtractionOptions.TextFormattingMode.Pure);
            PdfDocument.Pages.Accept(textAbsorber1);
            text = textAbsorber1.Text;
            break;
          case PageType.Custom:
            TextAbsorber textAbsorber2 = new TextAbsorber();
            textAbsorber2.ExtractionOptions = new Aspose.Pdf.Text.TextExtractionOptions(Aspose.Pdf.Text.TextExtractionOptions.TextFormattingMode.Pure);
            // A single absorber visits each listed page in list order, and its Text is read once
            // after the loop.
            foreach (int pageNumber in extractConstruct.pageInt)
            {
              try
              {
                // On any exception, the page is visited once more after a 200 ms pause; a second
                // failure propagates to the caller.
                PdfDocument.Pages[pageNumber].Accept(textAbsorber2);
              }
              catch (Exception)
              {
                Thread.Sleep(200);
                PdfDocument.Pages[pageNumber].Accept(textAbsorber2);
              }
            }
            text = textAbsorber2.Text;
            break;
        }
        // WriteAllText creates or overwrites the destination file.
        System.IO.File.WriteAllText(destinationExtract, text);
      }
      else if (extractConstruct.ExtractPDF == ExtractPDF.Page)
      {
        // Before copying pages, this branch prints details of every embedded file to the console
        // and writes each one into the current working directory, because the name passed to
        // FileStream carries no folder.
        EmbeddedFileCollection embeddedFiles = PdfDocument.EmbeddedFiles;
        Console.WriteLine("Total files : {0}", embeddedFiles.Count);
        foreach (FileSpecification fileSpecification in embeddedFiles)
        {
          Console.WriteLine("Name: {0}", fileSpecification.Name);
          Console.WriteLine("Description: {0}", fileSpecification.Description);
          Console.WriteLine("Mime Type: {0}", fileSpecification.MIMEType);
          // Checksum, dates and size are printed only when the specification has Params.
          if (fileSpecification.Params != null)
          {
            Console.WriteLine("CheckSum: {0}", fileSpecification.Params.CheckSum);
            Console.WriteLine("Creation Date: {0}", fileSpecification.Params.CreationDate);
            Console.WriteLine("Modification Date: {0}", fileSpecification.Params.ModDate);
            Console.WriteLine("Size: {0}", fileSpecification.Params.Size);
          }
          byte[] buffer = new byte[fileSpecification.Contents.Length];
          fileSpecification.Contents.Read(buffer, 0, buffer.Length);
          // The stream is opened without a using block and closed explicitly after the write.
          FileStream fileStream = new FileStream(Path.GetFileName(fileSpecification.Name), FileMode.Create);
          fileStream.Write(buffer, 0, buffer.Length);
          fileStream.Close();
        }
        // A fresh document receives the chosen pages: All in document order, Custom in the order
        // of pageInt, so a repeated number copies that page again.
        Aspose.Pdf.Document document = new Aspose.Pdf.Document();
        switch (extractConstruct.PageType)
        {
          case PageType.All:
            foreach (Page page in PdfDocument.Pages)
              document.Pages.Add(page);
            break;
          case PageType.Custom:
            foreach (int pageNumber in extractConstruct.pageInt)
            {
              Page page = PdfDocument.Pages[pageNumber];
              document.Pages.Add(page);
            }
            break;
        }
        // The extract is saved to PDFDestinationExtract, and the temporary document is disposed
        // right after.
        document.Save(extractConstruct.PDFDestinationExtract);
        document.Dispose();
      }
      else if (extractConstruct.ExtractPDF == ExtractPDF.Image)
      {
        // imageNumber serves both as the 1-based index into a page's image collection and as the
        // number in the output name, and it restarts at 1 for each page.
        int imageNumber = 1;
        string extension = ".jpg";
        // JPEG is the default when ImageFormate matches none of the cases below.
        ImageFormat imageFormat = ImageFormat.Jpeg;
        string path = extractConstruct.PDFDestinationExtract;
        switch (extractConstruct.ImageFormate)
        {
          case ImageFormate.JPEG:
            extension = ".jpg";
            imageFormat = ImageFormat.Jpeg;
            break;
          case ImageFormate.BMP:
            extension = ".bmp";
            imageFormat = ImageFormat.Bmp;
            break;
          case ImageFormate.GIF:
            extension = ".gif";
            imageFormat = ImageFormat.Gif;
            break;
          case ImageFormate.TIFF:
            extension = ".tiff";
            imageFormat = ImageFormat.Tiff;
            break;
          case ImageFormate.PNG:
            extension = ".png";
            imageFormat = ImageFormat.Png;
            break;
        }
        // The base name is everything before the first dot of filePath's file name, prefixed by
        // the directory separator, so "report.v2.pdf" and destination "C:\out" give names like
        // "C:\out\report_Page 3_Image 2.jpg".
        string[] nameParts = new FileInfo(filePath).Name.Split('.');
        string baseName = Path.DirectorySeparatorChar + nameParts[0];
        switch (extractConstruct.PageType)
        {
          case PageType.All:
            for (int number = 1; number <= PdfDocument.Pages.Count; ++number)
            {
              XImageCollection images = PdfDocument.Pages[number].Resources.Images;
              using (IEnumerator<XImage> enumerator = images.GetEnumerator())
              {
                // The enumerator only counts the page's images; each image is fetched by
                // imageNumber, which rises by one per step, so a page with 3 images saves indexes
                // 1, 2 and 3.
                while (enumerator.MoveNext())
                {
                  XImage image = PdfDocument.Pages[number].Resources.Images[imageNumber];
                  using (FileStream outputStream = new FileStream(path + baseName + "_Page " + number.ToString() + "_Image " + imageNumber.ToString() + extension, FileMode.Create))
                    image.Save(outputStream, imageFormat);
                  ++imageNumber;
                }
              }
              // Images inside the page's form XObjects are saved too, and their numbers continue
              // after the page's own images; for example, 2 page images plus a form holding 1
              // gives Image 3 for the form's picture.
              if (PdfDocument.Pages[number].Resources.Forms.Any<XForm>(x => x.Resources.Images.Count > 0))
              {
                foreach (XForm form in PdfDocument.Pages[number].Resources.Forms)
                {
                  for (int index = 1; index <= form.Resources.Images.Count; ++index)
                  {
                    XImage formImage = form.Resources.Images[index];
                    using (FileStream outputStream = new FileStream(path + baseName + "_Page " + number.ToString() + "_Image " + imageNumber.ToString() + extension, FileMode.Create))
                      formImage.Save(outputStream, imageFormat);
                    ++imageNumber;
                  }
                }
              }
              // Reset after each page, so numbering starts again at Image 1 on the next page.
              imageNumber = 1;
            }
            break;
          case PageType.Custom:
            // The Custom branch repeats the All logic for each number in pageInt, in list order.
            foreach (int pageNumber in extractConstruct.pageInt)
            {
              XImageCollection images = PdfDocument.Pages[pageNumber].Resources.Images;
              using (IEnumerator<XImage> enumerator = images.GetEnumerator())
              {
                while (enumerator.MoveNext())
                {
                  XImage image = PdfDocument.Pages[pageNumber].Resources.Images[imageNumber];
                  using (FileStream outputStream = new FileStream(path + baseName + "_Page " + pageNumber.ToString() + "_Image " + imageNumber.ToString() + extension, FileMode.Create))
                    image.Save(outputStream, imageFormat);
                  ++imageNumber;
                }
              }
              if (PdfDocument.Pages[pageNumber].Resources.Forms.Any<XForm>(x => x.Resources.Images.Count > 0))
              {
                foreach (XForm form in PdfDocument.Pages[pageNumber].Resources.Forms)
                {
                  for (int index = 1; index <= form.Resources.Images.Count; ++index)
                  {
                    XImage formImage = form.Resources.Images[index];
                    using (FileStream outputStream = new FileStream(path + baseName + "_Page " + pageNumber.ToString() + "_Image " + imageNumber.ToString() + extension, FileMode.Create))
                      formImage.Save(outputStream, imageFormat);
                    ++imageNumber;
                  }
                }
              }
              imageNumber = 1;
            }
            break;
        }
      }
      else
      {
        // Any other ExtractPDF value returns without writing a file.
        if (extractConstruct.ExtractPDF != ExtractPDF.MultipageTiff)
          return;
        string destinationExtract = extractConstruct.PDFDestinationExtract;
        // Pages are rendered at 300 DPI.
        Resolution resolution = new Resolution(300);
        using (FileStream tiffStream = new FileStream(destinationExtract, FileMode.Create))
        {
          switch (extractConstruct.PageType)
          {
            case PageType.All:
              // All pages are written uncompressed at default depth, and blank pages are kept.
              TiffSettings tiffSettings = new TiffSettings();
              tiffSettings.Compression = CompressionType.None;
              tiffSettings.Depth = ColorDepth.Default;
              tiffSettings.SkipBlankPages = false;
              new TiffDevice(resolution, tiffSettings).Process(PdfDocument, tiffStream);
              break;
            case PageType.Custom:
              // libgdiplus adds no frames to a TIFF: the chosen pages go through the TIFF device, as all pages do.
              Aspose.Pdf.Document chosen = new Aspose.Pdf.Document();
              // Chosen pages are copied in the order of pageInt into a temporary document, which
              // is rendered with default TIFF settings and then disposed.
              foreach (int pageNumber in extractConstruct.pageInt)
                chosen.Pages.Add(PdfDocument.Pages[pageNumber]);
              new TiffDevice(resolution, new TiffSettings()).Process(chosen, tiffStream);
              chosen.Dispose();
              break;
          }
        }
      }
    }

    /// <summary>
    /// Lazily yields the image collection of each form XObject on the page, one collection per form
    /// and in the page's form order.
    /// </summary>
    private IEnumerator<XImageCollection> GetInnerImages(Page page)
    {
      foreach (XForm form in page.Resources.Forms)
        yield return form.Resources.Images;
    }

    /// <summary>
    /// Returns the text of all pages or of the pageInt pages, with the same Pure mode and single
    /// retry as the TextFile extraction in Extract. Any other page type returns an empty string.
    /// </summary>
    public string ExtractString(ExtractConstruct extractConstruct)
    {
      string text = string.Empty;
      if (extractConstruct.PageType == PageType.All)
      {
        TextAbsorber textAbsorber1 = new TextAbsorber();
        textAbsorber1.ExtractionOptions = new Aspose.Pdf.Text.TextExtractionOptions(Aspose.Pdf.Text.TextExtractionOptions.TextFormattingMode.Pure);
        PdfDocument.Pages.Accept(textAbsorber1);
        text = textAbsorber1.Text;
      }
      if (extractConstruct.PageType == PageType.Custom)
      {
        TextAbsorber textAbsorber2 = new TextAbsorber();
        textAbsorber2.ExtractionOptions = new Aspose.Pdf.Text.TextExtractionOptions(Aspose.Pdf.Text.TextExtractionOptions.TextFormattingMode.Pure);
        foreach (int pageNumber in extractConstruct.pageInt)
        {
          try
          {
            PdfDocument.Pages[pageNumber].Accept(textAbsorber2);
          }
          catch (Exception)
          {
            Thread.Sleep(200);
            PdfDocument.Pages[pageNumber].Accept(textAbsorber2);
          }
        }
        text = textAbsorber2.Text;
      }
      return text;
    }

    /// <summary>
    /// A new Form facade is built for each call and not stored in PdfForm, so reading a field does
    /// not change how Save writes the file.
    /// </summary>
    public string GetFieldValue(string fieldName)
    {
      return new Form(PdfDocument).GetField(fieldName);
    }

    /// <summary>
    /// Returns one row per matched text fragment, holding its text, page, position, font details
    /// and color, all as strings. When allPage is true, pageNums is ignored and every page is
    /// searched; otherwise only the listed pages are, in list order.
    /// </summary>
    public DataSet SearchText(
      string searchText,
      bool regex,
      List<int> pageNums,
      bool allPage)
    {
      DataSet dataSet = new DataSet(new string[10]
      {
        "Text",
        "Page",
        "XIndent",
        "YIndent",
        "FontName",
        "FontIsAccessible",
        "FontIsEmbedded",
        "FontIsSubset",
        "FontSize",
        "ForegroundColor"
      });
      if (allPage)
      {
        for (int number = 1; number <= PdfDocument.Pages.Count; ++number)
        {
          // A new absorber is made for each page, so the fragments read after the visit belong to
          // that page only.
          Aspose.Pdf.Text.TextFragmentAbsorber absorber = new Aspose.Pdf.Text.TextFragmentAbsorber(searchText);
          if (regex)
          {
            // TextSearchOptions(true) makes searchText a regular expression; without it the text
            // is matched literally.
            Aspose.Pdf.Text.TextSearchOptions textSearchOptions = new Aspose.Pdf.Text.TextSearchOptions(true);
            absorber.TextSearchOptions = textSearchOptions;
          }
          absorber.Visit(PdfDocument.Pages[number]);
          Aspose.Pdf.Text.TextFragmentCollection fragmentCollection = absorber.TextFragments;
          foreach (Aspose.Pdf.Text.TextFragment textFragment in fragmentCollection)
          {
            string text = textFragment.Text.ToString();
            string pageNumber = number.ToString();
            // The "n2" format uses two decimals and the current culture's group separators, for
            // example 1234.5 becomes "1,234.50" in en-US.
            string xIndent = textFragment.Position.XIndent.ToString("n2");
            string yIndent = textFragment.Position.YIndent.ToString("n2");
            string fontName = textFragment.TextState.Font.FontName.ToString();
            string fontIsAccessible = textFragment.TextState.Font.IsAccessible.ToString();
            string fontIsEmbedded = textFragment.TextState.Font.IsEmbedded.ToString();
            string fontIsSubset = textFragment.TextState.Font.IsSubset.ToString();
            string fontSize = textFragment.TextState.FontSize.ToString();
            System.Drawing.Color rgb = textFragment.TextState.ForegroundColor.ToRgb();
            // Color.Name returns a known color name, or eight hex ARGB digits when the color has
            // no name.
            string foregroundColor = rgb.Name.ToString();
            dataSet.Rows.Add(dataSet.CreateRow(new object[] { text, pageNumber, xIndent, yIndent, fontName, fontIsAccessible, fontIsEmbedded, fontIsSubset, fontSize, foregroundColor }));
          }
        }
      }
      else
      {
        foreach (int pageNum in pageNums)
        {
          Aspose.Pdf.Text.TextFragmentAbsorber absorber = new Aspose.Pdf.Text.TextFragmentAbsorber(searchText);
          if (regex)
          {
            Aspose.Pdf.Text.TextSearchOptions textSearchOptions = new Aspose.Pdf.Text.TextSearchOptions(true);
            absorber.TextSearchOptions = textSearchOptions;
          }
          PdfDocument.Pages[pageNum].Accept(absorber);
          Aspose.Pdf.Text.TextFragmentCollection fragmentCollection = absorber.TextFragments;
          foreach (Aspose.Pdf.Text.TextFragment textFragment in fragmentCollection)
          {
            string text = textFragment.Text;
            string xIndent = textFragment.Position.XIndent.ToString("n2");
            string yIndent = textFragment.Position.YIndent.ToString("n2");
            string fontName = textFragment.TextState.Font.FontName;
            string fontIsAccessible = textFragment.TextState.Font.IsAccessible.ToString();
            string fontIsEmbedded = textFragment.TextState.Font.IsEmbedded.ToString();
            string fontIsSubset = textFragment.TextState.Font.IsSubset.ToString();
            string fontSize = textFragment.TextState.FontSize.ToString();
            System.Drawing.Color rgb = textFragment.TextState.ForegroundColor.ToRgb();
            string foregroundColor = rgb.Name.ToString();
            dataSet.Rows.Add(dataSet.CreateRow(new object[] { text, pageNum.ToString(), xIndent, yIndent, fontName, fontIsAccessible, fontIsEmbedded, fontIsSubset, fontSize, foregroundColor }));
          }
        }
      }
      return dataSet;
    }

    /// <summary>
    /// Replaces matches of SearchText with ReplaceText, on the pageInt pages for Custom or across
    /// the whole document for All, and restyles the replaced fragments when IsSetFont is set. A
    /// non-empty Occurance limits how many matches are replaced; any other page type does nothing.
    /// </summary>
    public void ReplaceText(ReplaceTextConstruct replaceTextConstruct)
    {
      int occurrences = 0;
      bool regex = replaceTextConstruct.Regex;
      // The Regex flag decides whether SearchText is a regular expression or literal text.
      Aspose.Pdf.Text.TextSearchOptions textSearchOptions = new Aspose.Pdf.Text.TextSearchOptions(regex);
      Aspose.Pdf.Text.TextFragmentAbsorber fragmentAbsorber = new Aspose.Pdf.Text.TextFragmentAbsorber(replaceTextConstruct.SearchText, textSearchOptions);
      if (replaceTextConstruct.PageType == PageType.Custom)
      {
        // With Occurance set, only the first N fragments found on each listed page are replaced;
        // without it, every fragment is.
        if (!string.IsNullOrEmpty(replaceTextConstruct.Occurance))
        {
          // The limit is parsed from the Occurance text by PageNumber.GetInt.
          occurrences = PageNumber.GetInt("OCCURRENCES", replaceTextConstruct.Occurance);
          foreach (int pageNumber in replaceTextConstruct.pageInt)
          {
            PdfDocument.Pages[pageNumber].Accept(fragmentAbsorber);
            Aspose.Pdf.Text.TextFragmentCollection fragments = fragmentAbsorber.TextFragments;
            // If a listed page yields no fragments, the method throws, and replacements already
            // made on earlier pages stay in the document.
            if (fragments.Count == 0)
              throw new ActivityException(PDFError.ExtractTextError, R.ResplaceFail, replaceTextConstruct.SearchText);
            // Fragments are 1-based; with a limit of 2 and 5 fragments, fragments 1 and 2 change;
            // with a limit of 10 and 3 fragments, all 3 change; a limit of 0 changes none.
            for (int index = 1; index <= occurrences && index <= fragments.Count; ++index)
            {
              Aspose.Pdf.Text.TextFragment textFragment = fragments[index];
              textFragment.Text = replaceTextConstruct.ReplaceText;
              // Font, size and both colors are applied only when IsSetFont is true; otherwise the
              // fragment keeps its existing style.
              if (replaceTextConstruct.IsSetFont)
              {
                textFragment.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont(replaceTextConstruct.Font);
                textFragment.TextState.FontSize = replaceTextConstruct.Size;
                System.Drawing.Color foreground = System.Drawing.Color.FromName(replaceTextConstruct.ColorForground);
                System.Drawing.Color background = System.Drawing.Color.FromName(replaceTextConstruct.ColorBackground);
                textFragment.TextState.ForegroundColor = Aspose.Pdf.Color.FromRgb(foreground);
                textFragment.TextState.BackgroundColor = Aspose.Pdf.Color.FromRgb(background);
              }
            }
          }
        }
        else
        {
          foreach (int pageNumber in replaceTextConstruct.pageInt)
          {
            PdfDocument.Pages[pageNumber].Accept(fragmentAbsorber);
            Aspose.Pdf.Text.TextFragmentCollection fragments = fragmentAbsorber.TextFragments;
            if (fragments.Count == 0)
              throw new ActivityException(PDFError.ExtractTextError, R.ResplaceFail, replaceTextConstruct.SearchText);
            foreach (Aspose.Pdf.Text.TextFragment textFragment in fragments)
            {
              textFragment.Text = replaceTextConstruct.ReplaceText;
              if (replaceTextConstruct.IsSetFont)
              {
                textFragment.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont(replaceTextConstruct.Font);
                textFragment.TextState.FontSize = replaceTextConstruct.Size;
                System.Drawing.Color foreground = System.Drawing.Color.FromName(replaceTextConstruct.ColorForground);
                System.Drawing.Color background = System.Drawing.Color.FromName(replaceTextConstruct.ColorBackground);
                textFragment.TextState.ForegroundColor = Aspose.Pdf.Color.FromRgb(foreground);
                textFragment.TextState.BackgroundColor = Aspose.Pdf.Color.FromRgb(background);
              }
            }
          }
        }
      }
      else
      {
        if (replaceTextConstruct.PageType != PageType.All)
          return;
        // For All, the absorber runs over the whole document, so an occurrence limit counts
        // matches across the document and not per page; a limit of 2 replaces the first two
        // matches even when both are on page 1.
        PdfDocument.Pages.Accept(fragmentAbsorber);
        Aspose.Pdf.Text.TextFragmentCollection fragments = fragmentAbsorber.TextFragments;
        // No match anywhere in the document throws before anything is changed.
        if (fragments.Count == 0)
          throw new ActivityException(PDFError.ExtractTextError, R.ResplaceFail, replaceTextConstruct.SearchText);
        if (!string.IsNullOrEmpty(replaceTextConstruct.Occurance))
        {
          occurrences = PageNumber.GetInt("OCCURRENCES", replaceTextConstruct.Occurance);
          for (int index = 1; index <= occurrences && index <= fragments.Count; ++index)
          {
            Aspose.Pdf.Text.TextFragment textFragment = fragments[index];
            textFragment.Text = replaceTextConstruct.ReplaceText;
            if (replaceTextConstruct.IsSetFont)
            {
              textFragment.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont(replaceTextConstruct.Font);
              textFragment.TextState.FontSize = replaceTextConstruct.Size;
              System.Drawing.Color foreground = System.Drawing.Color.FromName(replaceTextConstruct.ColorForground);
              System.Drawing.Color background = System.Drawing.Color.FromName(replaceTextConstruct.ColorBackground);
              textFragment.TextState.ForegroundColor = Aspose.Pdf.Color.FromRgb(foreground);
              textFragment.TextState.BackgroundColor = Aspose.Pdf.Color.FromRgb(background);
            }
          }
        }
        else
        {
          foreach (Aspose.Pdf.Text.TextFragment textFragment in fragments)
          {
            textFragment.Text = replaceTextConstruct.ReplaceText;
            if (replaceTextConstruct.IsSetFont)
            {
              textFragment.TextState.Font = Aspose.Pdf.Text.FontRepository.FindFont(replaceTextConstruct.Font);
              textFragment.TextState.FontSize = replaceTextConstruct.Size;
              System.Drawing.Color foreground = System.Drawing.Color.FromName(replaceTextConstruct.ColorForground);
              System.Drawing.Color background = System.Drawing.Color.FromName(replaceTextConstruct.ColorBackground);
              textFragment.TextState.ForegroundColor = Aspose.Pdf.Color.FromRgb(foreground);
              textFragment.TextState.BackgroundColor = Aspose.Pdf.Color.FromRgb(background);
            }
          }
        }
      }
    }

    /// <summary>
    /// Writes parts of the document as new PDFs into Destination, naming them after Construct.PDF's
    /// file name up to its first dot. Half, EvenOdd and Custom need at least two pages; Individual
    /// works with any count. Only one branch runs, since SplitType holds a single value.
    /// </summary>
    public void Split(SplitContruct splitConstruct)
    {
      string[] nameParts = new FileInfo(Construct.PDF).Name.Split('.');
      string baseName = Path.DirectorySeparatorChar + nameParts[0];
      if (splitConstruct.SplitType == SplitType.Half)
      {
        if (PdfDocument.Pages.Count < 2)
          throw new ActivityException(PDFError.SplitLessFileError, R.ErrorSplitLessFile_f);
        // Integer division puts the smaller part first: 5 pages give half 2, written as "
        // (1-2).pdf" and " (3-5).pdf".
        int half = PdfDocument.Pages.Count / 2;
        Aspose.Pdf.Document firstHalf = new Aspose.Pdf.Document();
        for (int index = 1; index <= half; ++index)
          firstHalf.Pages.Add(PdfDocument.Pages[index]);
        string firstSuffix = " (1-" + half.ToString() + ").pdf";
        firstHalf.Save(splitConstruct.Destination + baseName + firstSuffix);
        firstHalf.Dispose();
        int secondStart = half + 1;
        Aspose.Pdf.Document secondHalf = new Aspose.Pdf.Document();
        for (int index = secondStart; index <= PdfDocument.Pages.Count; ++index)
          secondHalf.Pages.Add(PdfDocument.Pages[index]);
        string secondSuffix = " (" + secondStart.ToString() + "-" + PdfDocument.Pages.Count.ToString() + ").pdf";
        secondHalf.Save(splitConstruct.Destination + baseName + secondSuffix);
        secondHalf.Dispose();
      }
      if (splitConstruct.SplitType == SplitType.EvenOdd)
      {
        if (PdfDocument.Pages.Count < 2)
          throw new ActivityException(PDFError.SplitLessFileError, R.ErrorSplitLessFile_f);
        Aspose.Pdf.Document evenPages = new Aspose.Pdf.Document();
        Aspose.Pdf.Document oddPages = new Aspose.Pdf.Document();
        for (int index = 1; index <= PdfDocument.Pages.Count; ++index)
        {
          // Even page numbers go to the even file and odd ones to the odd file, each keeping its
          // original order.
          if (index % 2 == 0)
            evenPages.Pages.Add(PdfDocument.Pages[index]);
          else
            oddPages.Pages.Add(PdfDocument.Pages[index]);
        }
        evenPages.Save(splitConstruct.Destination + baseName + "_Even_Pages.pdf");
        evenPages.Dispose();
        oddPages.Save(splitConstruct.Destination + baseName + "_Odd_Pages.pdf");
        oddPages.Dispose();
      }
      if (splitConstruct.SplitType == SplitType.Individual)
      {
        // Each page becomes its own file, numbered from 1 in document order, as in "_Page 1.pdf".
        int pageNumber = 1;
        foreach (Page page in PdfDocument.Pages)
        {
          Aspose.Pdf.Document document = new Aspose.Pdf.Document();
          document.Pages.Add(page);
          document.Save(splitConstruct.Destination + baseName + "_Page " + pageNumber.ToString() + ".pdf");
          document.Dispose();
          ++pageNumber;
        }
      }
      // Any split type other than Custom has already finished or matches none of the branches.
      if (splitConstruct.SplitType != SplitType.Custom)
        return;
      if (PdfDocument.Pages.Count < 2)
        throw new ActivityException(PDFError.SplitLessFileError, R.ErrorSplitLessFile_f);
      // The split point comes from Page: with Page 3 of 7, the files are " (1-3).pdf" and "
      // (4-7).pdf".
      int splitPage = splitConstruct.Page;
      Aspose.Pdf.Document firstPart = new Aspose.Pdf.Document();
      for (int index = 1; index <= splitPage; ++index)
        firstPart.Pages.Add(PdfDocument.Pages[index]);
      string firstPartSuffix = " (1-" + splitPage.ToString() + ").pdf";
      firstPart.Save(splitConstruct.Destination + baseName + firstPartSuffix);
      firstPart.Dispose();
      int secondPartStart = splitPage + 1;
      Aspose.Pdf.Document secondPart = new Aspose.Pdf.Document();
      for (int index = secondPartStart; index <= PdfDocument.Pages.Count; ++index)
        secondPart.Pages.Add(PdfDocument.Pages[index]);
      string secondPartSuffix = " (" + secondPartStart.ToString() + "-" + PdfDocument.Pages.Count.ToString() + ").pdf";
      secondPart.Save(splitConstruct.Destination + baseName + secondPartSuffix);
      secondPart.Dispose();
    }

    /// <summary>
    /// Inserts content at page position Page: either pages of another PDF, all of them or those
    /// listed in PageNo, or an image on a newly inserted page. Failures of the insert calls are
    /// rethrown as InsertPDFError with a generic message.
    /// </summary>
    public void Insert(InsertConstruct insertConstruct)
    {
      switch (insertConstruct.SourceType)
      {
        case SourceType.PDF:
          // The source PDF opens with its password only when one is given, and it is kept in
          // InsertDocument for Dispose.
          InsertDocument = string.IsNullOrWhiteSpace(insertConstruct.Password) ? new Aspose.Pdf.Document(insertConstruct.Source) : new Aspose.Pdf.Document(insertConstruct.Source, insertConstruct.Password);
          if (insertConstruct.PageType == PageType.All)
          {
            try
            {
              PdfDocument.Pages.Insert(insertConstruct.Page, InsertDocument.Pages);
            }
            catch (Exception)
            {
              throw new ActivityException(PDFError.InsertPDFError, R.ErrorInsertPDFPage);
            }
          }
          else if (insertConstruct.PageType == PageType.Custom)
          {
            // Source pages are picked in the order of PageNo; a number outside the source's range
            // fails here, outside the try block, so that error is not rewrapped.
            Page[] pages = new Page[insertConstruct.PageNo.Count];
            for (int index = 0; index < insertConstruct.PageNo.Count; ++index)
              pages[index] = InsertDocument.Pages[insertConstruct.PageNo[index]];
            try
            {
              PdfDocument.Pages.Insert(insertConstruct.Page, pages);
            }
            catch (Exception)
            {
              throw new ActivityException(PDFError.InsertPDFError, R.ErrorInsertPDFPage);
            }
          }
          break;
        case SourceType.Image:
          Page page;
          try
          {
            // The image goes on a new blank page inserted at position Page.
            page = PdfDocument.Pages.Insert(insertConstruct.Page);
          }
          catch (Exception)
          {
            throw new ActivityException(PDFError.InsertPDFError, R.ErrorInsertPDFPage);
          }
          // Page size in points, used below to work out the scaling ratios.
          float pageWidth = (float) page.PageInfo.Width;
          float pageHeight = (float) page.PageInfo.Height;
          using (System.Drawing.Image image = System.Drawing.Image.FromFile(insertConstruct.ImageFile))
          {
            ImageFormat rawFormat = image.RawFormat;
            // ImageManager.OrientImage runs before the pixel size is read, so the width and height
            // below come from the image after that call.
            ImageManager.OrientImage(image);
            using (Bitmap bitmap = (Bitmap) image)
            {
              int width = bitmap.Width;
              int height = bitmap.Height;
              // With IsFitIntoPage, an image larger than the page in either direction is scaled
              // down by the larger of the two ratios, which keeps its aspect ratio.
              if (insertConstruct.IsFitIntoPage)
              {
                if (width > page.PageInfo.Width || height > page.PageInfo.Height)
                {
                  // Example: 1200 by 900 pixels on a 612 by 792 page gives ratios of about 1.96
                  // and 1.14; dividing by 1.96 gives a width of 612 and a height near 459,
                  // truncated to an int.
                  float widthRatio = width / pageWidth;
                  float heightRatio = height / pageHeight;
                  float ratio = widthRatio > heightRatio ? widthRatio : heightRatio;
                  int scaledWidth = (int) ((double) width / (double) ratio);
                  int scaledHeight = (int) ((double) height / (double) ratio);
                  using (Bitmap scaledBitmap = new Bitmap(width, height))
                  {
                    using (Graphics graphics = Graphics.FromImage(scaledBitmap))
                    {
                      // The stamp's Width and Height carry the scaled size; the stamp's bytes come
                      // from image saved in its original format.
                      System.Drawing.Rectangle destRect = new System.Drawing.Rectangle(0, 0, scaledWidth, scaledHeight);
                      graphics.DrawImage(bitmap, destRect, 0, 0, width, height, GraphicsUnit.Pixel);
                      using (MemoryStream memoryStream = new MemoryStream())
                      {
                        image.Save(memoryStream, rawFormat);
                        ImageStamp imageStamp = new ImageStamp(memoryStream)
                        {
                          Width = scaledWidth,
                          Height = scaledHeight
                        };
                        // Fitted images are centred on the page both horizontally and vertically.
                        imageStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center;
                        imageStamp.VerticalAlignment = VerticalAlignment.Center;
                        page.AddStamp(imageStamp);
                      }
                    }
                  }
                }
                else
                {
                  // An image that already fits keeps its pixel size as the stamp's width and
                  // height, centred on the page.
                  using (MemoryStream memoryStream = new MemoryStream())
                  {
                    image.Save(memoryStream, rawFormat);
                    ImageStamp imageStamp = new ImageStamp(memoryStream)
                    {
                      Width = width,
                      Height = height
                    };
                    imageStamp.HorizontalAlignment = Aspose.Pdf.HorizontalAlignment.Center;
                    imageStamp.VerticalAlignment = VerticalAlignment.Center;
                    page.AddStamp(imageStamp);
                  }
                }
              }
              else
              {
                // Without fitting, the page is resized to the image's pixel dimensions and the
                // image fills it from the origin.
                using (MemoryStream memoryStream = new MemoryStream())
                {
                  image.Save(memoryStream, rawFormat);
                  // The stream is rewound so that AddImage reads the saved bytes from the
                  // beginning.
                  memoryStream.Position = 0L;
                  page.SetPageSize(width, height);
                  Aspose.Pdf.Rectangle imageRectangle = new Aspose.Pdf.Rectangle(0.0, 0.0, width, height);
                  page.AddImage(memoryStream, imageRectangle);
                }
              }
            }
          }
          break;
      }
    }

    /// <summary>
    /// Returns one row per form field with its name, value, type, box and page number. All lists
    /// every field name in the form; FieldName uses the given name or a comma-separated list, which
    /// is not trimmed; any other value returns an empty table.
    /// </summary>
    public DataSet GetAcroFormFieldInfo(AcroFormContruct acroConstruct)
    {
      DataSet resultDataset = new DataSet(new string[8]
      {
        "FieldName",
        "FieldValue",
        "FieldType",
        "X",
        "Y",
        "Width",
        "Height",
        "PageNumber"
      });
      Form form = new Form(PdfDocument);
      if (acroConstruct.AcroFormFileds == AcroFormFileds.All)
      {
        foreach (string fieldName in form.FieldNames)
          FillFieldInfoDataset(fieldName, form, acroConstruct, resultDataset);
      }
      else if (acroConstruct.AcroFormFileds == AcroFormFileds.FieldName)
      {
        // A name without a comma is handled as a single field.
        if (acroConstruct.FieldName.Contains(","))
        {
          string[] fieldNames = acroConstruct.FieldName.Split(',');
          foreach (string fieldName in fieldNames)
            FillFieldInfoDataset(fieldName, form, acroConstruct, resultDataset);
        }
        else
          FillFieldInfoDataset(acroConstruct.FieldName, form, acroConstruct, resultDataset);
      }
      return resultDataset;
    }

    /// <summary>
    /// Adds the row for one field, always with PageType All, and with Custom only when the field's
    /// page is in PageNo; any other page type adds nothing.
    /// </summary>
    private void FillFieldInfoDataset(
      string fieldName,
      Form form,
      AcroFormContruct acroConstruct,
      DataSet resultDataset)
    {
      FormFieldFacade fieldFacade = form.GetFieldFacade(fieldName);
      string fieldValue = form.GetField(fieldName);
      string fieldType = form.GetFieldType(fieldName).ToString();
      string x = fieldFacade.Box.X.ToString();
      string y = fieldFacade.Box.Y.ToString();
      string width = fieldFacade.Box.Width.ToString();
      string height = fieldFacade.Box.Height.ToString();
      string pageNumber = fieldFacade.PageNumber.ToString();
      if (acroConstruct.PageType == PageType.All)
        resultDataset.Rows.Add(resultDataset.CreateRow(new object[] { fieldName, fieldValue, fieldType, x, y, width, height, pageNumber }));
      else
      {
        if (acroConstruct.PageType != PageType.Custom)
          return;
        foreach (int page in acroConstruct.PageNo)
        {
          // A row is added for each matching entry, so PageNo [2, 2] with a field on page 2 adds
          // two identical rows.
          if (fieldFacade.PageNumber == page)
            resultDataset.Rows.Add(resultDataset.CreateRow(new object[] { fieldName, fieldValue, fieldType, x, y, width, height, pageNumber }));
        }
      }
    }

    /// <summary>
    /// Fills fields by position, pairing FieldNames[i] with FieldValues[i], so FieldValues must
    /// have at least as many entries as FieldNames. Storing the form in PdfForm makes Save write
    /// through it.
    /// </summary>
    public void FillAcroFormField(AcroFormContruct acroConstruct)
    {
      PdfForm = new Form(PdfDocument);
      for (int index = 0; index < acroConstruct.FieldNames.Count; ++index)
      {
        string fieldName = acroConstruct.FieldNames[index];
        PdfForm.FillField(fieldName, acroConstruct.FieldValues[index]);
      }
    }

    /// <summary>
    /// Flattens every field or the named ones, which come as a comma-separated list without
    /// trimming. PdfForm is set even when no field is flattened, so Save then writes through the
    /// form.
    /// </summary>
    public void FlattenAcroFormFieldInfo(AcroFormContruct acroConstruct)
    {
      PdfForm = new Form(PdfDocument);
      if (acroConstruct.AcroFormFileds == AcroFormFileds.All)
      {
        PdfForm.FlattenAllFields();
      }
      else
      {
        if (acroConstruct.AcroFormFileds != AcroFormFileds.FieldName)
          return;
        if (acroConstruct.FieldName.Contains(","))
        {
          string[] fieldNames = acroConstruct.FieldName.Split(',');
          foreach (string fieldName in fieldNames)
            PdfForm.FlattenField(fieldName);
        }
        else
          PdfForm.FlattenField(acroConstruct.FieldName);
      }
    }

    /// <summary>
    /// Signs page Page with a PKCS1, PKCS7 or PKCS7Detached signature loaded from SignFile with
    /// Password; the three branches differ only in the signature class. The rectangle comes from X,
    /// Y, Width and Height, and Visible controls whether it is shown. Any other signature type does
    /// nothing.
    /// </summary>
    public void Sign(SignatureConstruct signConstruct)
    {
      if (signConstruct.SignatureType == SignatureType.PKCS1)
      {
        bool visible = signConstruct.Visible;
        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(signConstruct.X, signConstruct.Y, signConstruct.Width, signConstruct.Height);
        Aspose.Pdf.Forms.PKCS1 signature = new Aspose.Pdf.Forms.PKCS1(signConstruct.SignFile, signConstruct.Password);
        // A new facade replaces PdfSign on each call, and Save later writes the signed file
        // through it.
        PdfSign = new PdfFileSignature(PdfDocument);
        // The custom appearance image is set only when ISSignImage is true.
        if (signConstruct.ISSignImage)
          PdfSign.SignatureAppearance = signConstruct.SignImage;
        PdfSign.Sign(signConstruct.Page, signConstruct.SignReason, signConstruct.SignContact, signConstruct.SignLocation, visible, rect, signature);
      }
      else if (signConstruct.SignatureType == SignatureType.PKCS7)
      {
        bool visible = signConstruct.Visible;
        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(signConstruct.X, signConstruct.Y, signConstruct.Width, signConstruct.Height);
        Aspose.Pdf.Forms.PKCS7 signature = new Aspose.Pdf.Forms.PKCS7(signConstruct.SignFile, signConstruct.Password);
        PdfSign = new PdfFileSignature(PdfDocument);
        if (signConstruct.ISSignImage)
          PdfSign.SignatureAppearance = signConstruct.SignImage;
        PdfSign.Sign(signConstruct.Page, signConstruct.SignReason, signConstruct.SignContact, signConstruct.SignLocation, visible, rect, signature);
      }
      else
      {
        if (signConstruct.SignatureType != SignatureType.PKCS7Detached)
          return;
        bool visible = signConstruct.Visible;
        System.Drawing.Rectangle rect = new System.Drawing.Rectangle(signConstruct.X, signConstruct.Y, signConstruct.Width, signConstruct.Height);
        Aspose.Pdf.Forms.PKCS7Detached signature = new Aspose.Pdf.Forms.PKCS7Detached(signConstruct.SignFile, signConstruct.Password);
        PdfSign = new PdfFileSignature(PdfDocument);
        if (signConstruct.ISSignImage)
          PdfSign.SignatureAppearance = signConstruct.SignImage;
        PdfSign.Sign(signConstruct.Page, signConstruct.SignReason, signConstruct.SignContact, signConstruct.SignLocation, visible, rect, signature);
      }
    }

    /// <summary>
    /// Returns a single row for the named signature, with its verification result and metadata.
    /// Booleans appear as "YES" or "No", and the date uses DateTime.ToString in the current
    /// culture.
    /// </summary>
    public DataSet Verify(string signatureName)
    {
      DataSet dataSet = new DataSet(new string[10]
      {
        "FileName",
        "SignatureName",
        "Verify",
        "SignatureReason",
        "SignatureLocation",
        "SignatureDateTime",
        "SignerName",
        "ContectInfo",
        "CoversWholeDocument",
        "Revision"
      });
      // This facade is local and not stored in PdfSign, so verifying does not change how Save
      // writes the file.
      PdfFileSignature pdfFileSignature = new PdfFileSignature(PdfDocument);
      string verified = pdfFileSignature.VerifySignature(signatureName) ? "YES" : "No";
      string coversWholeDocument = pdfFileSignature.CoversWholeDocument(signatureName) ? "YES" : "No";
      string reason = pdfFileSignature.GetReason(signatureName);
      string location = pdfFileSignature.GetLocation(signatureName);
      DateTime dateTime = pdfFileSignature.GetDateTime(signatureName);
      string signerName = pdfFileSignature.GetSignerName(signatureName);
      string contactInfo = pdfFileSignature.GetContactInfo(signatureName);
      int revision = pdfFileSignature.GetRevision(signatureName);
      dataSet.Rows.Add(dataSet.CreateRow(new object[] { Construct.PDF, signatureName, verified, reason, location, dateTime.ToString(), signerName, contactInfo, coversWholeDocument, revision.ToString() }));
      return dataSet;
    }

    /// <summary>
    /// Same columns as Verify, with one row per signature name in the document; a document without
    /// signatures gives an empty table.
    /// </summary>
    public DataSet GetSignature()
    {
      DataSet dataSet = new DataSet(new string[10]
      {
        "FileName",
        "SignatureName",
        "Verify",
        "SignatureReason",
        "SignatureLocation",
        "SignatureDateTime",
        "SignerName",
        "ContectInfo",
        "CoversWholeDocument",
        "Revision"
      });
      PdfFileSignature pdfFileSignature = new PdfFileSignature(PdfDocument);
      foreach (string signatureName in pdfFileSignature.GetSignNames())
      {
        string verified = pdfFileSignature.VerifySignature(signatureName) ? "YES" : "No";
        string coversWholeDocument = pdfFileSignature.CoversWholeDocument(signatureName) ? "YES" : "No";
        string reason = pdfFileSignature.GetReason(signatureName);
        string location = pdfFileSignature.GetLocation(signatureName);
        DateTime dateTime = pdfFileSignature.GetDateTime(signatureName);
        string signerName = pdfFileSignature.GetSignerName(signatureName);
        string contactInfo = pdfFileSignature.GetContactInfo(signatureName);
        int revision = pdfFileSignature.GetRevision(signatureName);
        dataSet.Rows.Add(dataSet.CreateRow(new object[] { Construct.PDF, signatureName, verified, reason, location, dateTime.ToString(), signerName, contactInfo, coversWholeDocument, revision.ToString() }));
      }
      return dataSet;
    }

    /// <summary>
    /// Lists embedded files and then file-attachment annotations, page by page. Embedded rows show
    /// only the file-name part of UnicodeName, while annotation rows show the full UnicodeName.
    /// </summary>
    public DataSet GetAttachmentsInfo()
    {
      DataSet dataSet = new DataSet(new string[2]
      {
        "File",
        "Description"
      });
      foreach (FileSpecification embeddedFile in PdfDocument.EmbeddedFiles)
      {
        string fileName = Path.GetFileName(embeddedFile.UnicodeName);
        dataSet.Rows.Add(dataSet.CreateRow(new object[] { fileName, embeddedFile.Description }));
      }
      foreach (Page page in PdfDocument.Pages)
      {
        foreach (Aspose.Pdf.Annotations.Annotation annotation in page.Annotations.Where<Aspose.Pdf.Annotations.Annotation>(a => a.AnnotationType == Aspose.Pdf.Annotations.AnnotationType.FileAttachment))
        {
          FileAttachmentAnnotation attachmentAnnotation = (FileAttachmentAnnotation) annotation;
          dataSet.Rows.Add(dataSet.CreateRow(new object[] { attachmentAnnotation.File.UnicodeName, attachmentAnnotation.File.Description }));
        }
      }
      return dataSet;
    }

    /// <summary>
    /// Lists Text, FreeText and Watermark annotations, plus watermark artifacts that carry no
    /// image, on all pages or only those in PageNumbers for Custom.
    /// </summary>
    public DataSet GetAnnotationsInfo(ListAnnotationsConstruct annotConstruct)
    {
      DataSet dataSet = new DataSet(new string[4]
      {
        "Title",
        "Content",
        "Type",
        "PageNumber"
      });
      IEnumerable<Page> pages = PdfDocument.Pages.AsEnumerable<Page>();
      if (annotConstruct.PageType == PageType.Custom)
        pages = PdfDocument.Pages.Where<Page>(p => annotConstruct.PageNumbers.Contains(p.Number));
      Aspose.Pdf.Annotations.AnnotationType[] annotationTypes = new Aspose.Pdf.Annotations.AnnotationType[3]
      {
        Aspose.Pdf.Annotations.AnnotationType.Text,
        Aspose.Pdf.Annotations.AnnotationType.FreeText,
        Aspose.Pdf.Annotations.AnnotationType.Watermark
      };
      foreach (Page page in pages)
      {
        IEnumerable<Aspose.Pdf.Annotations.Annotation> annotations = page.Annotations.Where<Aspose.Pdf.Annotations.Annotation>(a => annotationTypes.Contains<Aspose.Pdf.Annotations.AnnotationType>(a.AnnotationType));
        foreach (Aspose.Pdf.Annotations.Annotation annotation in annotations)
        {
          switch (annotation.AnnotationType)
          {
            case Aspose.Pdf.Annotations.AnnotationType.Text:
              Aspose.Pdf.Annotations.TextAnnotation textAnnotation = annotation as Aspose.Pdf.Annotations.TextAnnotation;
              // The Title column holds the annotation title for Text, Name for FreeText and an
              // empty string for Watermark; the Type column holds the enum value, and PageNumber
              // holds PageIndex.
              dataSet.AddRow(new object[] { textAnnotation.Title, textAnnotation.Contents, textAnnotation.AnnotationType, textAnnotation.PageIndex });
              continue;
            case Aspose.Pdf.Annotations.AnnotationType.FreeText:
              dataSet.AddRow(new object[] { annotation.Name, annotation.Contents, annotation.AnnotationType, annotation.PageIndex });
              continue;
            case Aspose.Pdf.Annotations.AnnotationType.Watermark:
              dataSet.AddRow(new object[] { string.Empty, annotation.Contents, annotation.AnnotationType, annotation.PageIndex });
              continue;
            default:
              continue;
          }
        }
        // Text watermark artifacts are reported with the page's Number and their Subtype as the
        // type.
        IEnumerable<Artifact> artifacts = page.Artifacts.Where<Artifact>(a => a.Subtype == Artifact.ArtifactSubtype.Watermark && a.Image == null);
        foreach (Artifact artifact in artifacts)
          dataSet.AddRow(new object[] { string.Empty, artifact.Text, artifact.Subtype, page.Number });
      }
      return dataSet;
    }

    /// <summary>
    /// Deletes annotations of one type, optionally narrowed by titles and by page numbers, and for
    /// Watermark also deletes watermark artifacts by the same rules. Empty lists mean no filter,
    /// and when both lists are given both must match.
    /// </summary>
    public void DeleteAnnotations(
      BelveNex.Plugins.File.Actions.AnnotationType annotationType,
      List<string> annotByTitles,
      List<int> pages)
    {
      foreach (Page page in PdfDocument.Pages)
      {
        // The library's annotation type is cast to the project enum by numeric value, so the two
        // enums' numbers must line up; ToList takes a snapshot so that deleting is safe during the
        // loop.
        foreach (Aspose.Pdf.Annotations.Annotation annotation in page.Annotations.Where<Aspose.Pdf.Annotations.Annotation>(c => ((BelveNex.Plugins.File.Actions.AnnotationType) c.AnnotationType).Equals(annotationType)).ToList<Aspose.Pdf.Annotations.Annotation>())
        {
          // With no titles, deletion depends only on pages: every annotation of the type when
          // pages is empty, otherwise those whose PageIndex is listed.
          if (!annotByTitles.Any<string>())
          {
            if (!pages.Any<int>())
              page.Annotations.Delete(annotation);
            else if (pages.Contains(annotation.PageIndex))
              page.Annotations.Delete(annotation);
          }
          else if (!pages.Any<int>())
          {
            // Titles are compared against MarkupAnnotation.Title for Text annotations and against
            // Name for FreeText and Watermark annotations.
            switch ((BelveNex.Plugins.File.Actions.AnnotationType) annotation.AnnotationType)
            {
              case BelveNex.Plugins.File.Actions.AnnotationType.Text:
                if (annotByTitles.Contains(((MarkupAnnotation) annotation).Title))
                {
                  page.Annotations.Delete(annotation);
                  continue;
                }
                continue;
              case BelveNex.Plugins.File.Actions.AnnotationType.FreeText:
              case BelveNex.Plugins.File.Actions.AnnotationType.Watermark:
                if (annotByTitles.Contains(annotation.Name))
                {
                  page.Annotations.Delete(annotation);
                  continue;
                }
                continue;
              default:
                continue;
            }
          }
          else if (pages.Contains(annotation.PageIndex))
          {
            switch ((BelveNex.Plugins.File.Actions.AnnotationType) annotation.AnnotationType)
            {
              case BelveNex.Plugins.File.Actions.AnnotationType.Text:
                if (annotByTitles.Contains(((MarkupAnnotation) annotation).Title))
                {
                  page.Annotations.Delete(annotation);
                  continue;
                }
                continue;
              case BelveNex.Plugins.File.Actions.AnnotationType.FreeText:
              case BelveNex.Plugins.File.Actions.AnnotationType.Watermark:
                if (annotByTitles.Contains(annotation.Name))
                {
                  page.Annotations.Delete(annotation);
                  continue;
                }
                continue;
              default:
                continue;
            }
          }
        }
        // Watermark artifacts follow the same filters but use the artifact's Text as its title and
        // the page's Number; titles ["DRAFT"] with pages [2] remove only artifacts reading DRAFT
        // on page 2.
        if (annotationType.Equals(BelveNex.Plugins.File.Actions.AnnotationType.Watermark))
        {
          foreach (Artifact artifact in page.Artifacts.Where<Artifact>(a => a.Subtype == Artifact.ArtifactSubtype.Watermark).ToList<Artifact>())
          {
            if (!annotByTitles.Any<string>())
            {
              if (!pages.Any<int>())
                page.Artifacts.Delete(artifact);
              else if (pages.Contains(page.Number))
                page.Artifacts.Delete(artifact);
            }
            else if (!pages.Any<int>())
            {
              if (annotByTitles.Contains(artifact.Text))
                page.Artifacts.Delete(artifact);
            }
            else if (pages.Contains(page.Number) && annotByTitles.Contains(artifact.Text))
              page.Artifacts.Delete(artifact);
          }
        }
      }
    }

    /// <summary>
    /// Adds one annotation of the chosen type on page PageNo; any other type adds nothing.
    /// </summary>
    public void AddAnnotation(AnnotationConstruct construct)
    {
      Page page = PdfDocument.Pages[construct.PageNo];
      if (construct.AnnotationType == BelveNex.Plugins.File.Actions.AnnotationType.Text)
      {
        // The note's rectangle has zero size at Left, Bottom, and it is added closed, with the
        // comment icon and in yellow.
        TextAnnotation textAnnotation = new TextAnnotation(page, new Aspose.Pdf.Rectangle(construct.Left, construct.Bottom, construct.Left, construct.Bottom));
        textAnnotation.Title = construct.Title;
        textAnnotation.Contents = construct.Content;
        textAnnotation.Open = false;
        textAnnotation.Icon = TextIcon.Comment;
        textAnnotation.Color = Aspose.Pdf.Color.Yellow;
        page.Annotations.Add(textAnnotation);
      }
      else if (construct.AnnotationType == BelveNex.Plugins.File.Actions.AnnotationType.FreeText)
      {
        // The rectangle spans from Left, Bottom by Width and Height: Left 100, Bottom 200, Width
        // 150 and Height 50 give corners (100, 200) and (250, 250).
        Aspose.Pdf.Rectangle rect = new Aspose.Pdf.Rectangle(construct.Left, construct.Bottom, construct.Left + construct.Width, construct.Bottom + construct.Height);
        // The default appearance takes the font name, the size and a color looked up by name.
        DefaultAppearance appearance = new DefaultAppearance(construct.Font, construct.Size, System.Drawing.Color.FromName(construct.ForegroundColor));
        FreeTextAnnotation freeTextAnnotation = new FreeTextAnnotation(page, rect, appearance);
        freeTextAnnotation.Name = construct.Title;
        freeTextAnnotation.Contents = construct.Content;
        freeTextAnnotation.Opacity = construct.Opacity;
        page.Annotations.Add(freeTextAnnotation);
      }
      else
      {
        if (construct.AnnotationType != BelveNex.Plugins.File.Actions.AnnotationType.Watermark)
          return;
        Aspose.Pdf.Rectangle rect = new Aspose.Pdf.Rectangle(construct.Left, construct.Bottom, construct.Left + construct.Width, construct.Bottom + construct.Height);
        WatermarkAnnotation watermarkAnnotation = new WatermarkAnnotation(page, rect);
        watermarkAnnotation.Opacity = construct.Opacity;
        // Errors from setting Contents are ignored; the text still reaches the annotation through
        // SetTextAndState below.
        try
        {
          watermarkAnnotation.Contents = construct.Content;
        }
        catch
        {
        }
        Aspose.Pdf.Text.TextState textState = new Aspose.Pdf.Text.TextState(construct.Font)
        {
          FontSize = construct.Size,
          ForegroundColor = Aspose.Pdf.Color.FromRgb(System.Drawing.Color.FromName(construct.ForegroundColor))
        };
        // Content is split into lines on Environment.NewLine, and empty lines are dropped, so on
        // Windows "A\r\n\r\nB" yields two lines, "A" and "B".
        watermarkAnnotation.SetTextAndState(construct.Content.Split(new string[1]
        {
          Environment.NewLine
        }, StringSplitOptions.RemoveEmptyEntries), textState);
        page.Annotations.Add(watermarkAnnotation);
      }
    }

    /// <summary>
    /// Returns a single row of document metadata, with both dates passed through GetDateFormatted
    /// and IsSign set to "YES" when at least one signature name exists.
    /// </summary>
    public DataSet GetPDFInfo()
    {
      PdfFileInfo pdfFileInfo = new PdfFileInfo(PdfDocument);
      string pdf = Construct.PDF;
      string title = pdfFileInfo.Title;
      string author = pdfFileInfo.Author;
      string subject = pdfFileInfo.Subject;
      string keywords = pdfFileInfo.Keywords;
      string creationDate = pdfFileInfo.CreationDate;
      string modDate = pdfFileInfo.ModDate;
      string creator = pdfFileInfo.Creator;
      string numberOfPages = pdfFileInfo.NumberOfPages.ToString();
      string producer = pdfFileInfo.Producer;
      string pdfVersion = pdfFileInfo.GetPdfVersion();
      string isPdfFile = pdfFileInfo.IsPdfFile ? "YES" : "No";
      string isEncrypted = pdfFileInfo.IsEncrypted ? "YES" : "No";
      string creationDateFormatted = GetDateFormatted(creationDate);
      string modDateFormatted = GetDateFormatted(modDate);
      PdfFileSignature pdfFileSignature = new PdfFileSignature(PdfDocument);
      string isSigned = pdfFileSignature.GetSignNames().Count > 0 ? "YES" : "No";
      DataSet dataSet = new DataSet(new string[14]
      {
        "File",
        "Title",
        "Author",
        "Subject",
        "Keywords",
        "CreationDate",
        "ModificationDate",
        "Application",
        "NumberOfPages",
        "Producer",
        "PdfVersion",
        "IsValidPDF",
        "IsEncrypted",
        "IsSign"
      });
      dataSet.Rows.Add(dataSet.CreateRow(new object[] { pdf, title, author, subject, keywords, creationDateFormatted, modDateFormatted, creator, numberOfPages, producer, pdfVersion, isPdfFile, isEncrypted, isSigned }));
      return dataSet;
    }

    /// <summary>
    /// Page count as reported by a new PdfFileInfo facade over PdfDocument.
    /// </summary>
    public int GetPDFLastpageNumber()
    {
      PdfFileInfo pdfFileInfo = new PdfFileInfo(PdfDocument);
      return pdfFileInfo.NumberOfPages;
    }

    /// <summary>
    /// Reformats a PDF date string of the form "D:YYYYMMDDHHmmSS" into "MM/DD/YYYY HH:mm:SS AM/PM".
    /// The hour stays in 24-hour form, so hour 13 gives "13:..." with PM. A null or short string
    /// makes Substring throw, and the result is then an empty string.
    /// </summary>
    private string GetDateFormatted(string date)
    {
      string dateFormatted = string.Empty;
      try
      {
        // Index 2 skips the "D:" prefix; each later substring takes a fixed-width field from
        // there.
        string year = date.Substring(2, 4);
        string month = date.Substring(6, 2);
        string day = date.Substring(8, 2);
        string hour = date.Substring(10, 2);
        string minute = date.Substring(12, 2);
        string second = date.Substring(14, 2);
        string amPm = Convert.ToInt32(hour) < 12 ? "AM" : "PM";
        dateFormatted = string.Format("{0}/{1}/{2} {3}:{4}:{5} {6}", month, day, year, hour, minute, second, amPm);
      }
      catch (Exception)
      {
      }
      return dateFormatted;
    }

    /// <summary>
    /// Removes the named signature, or every signature when the name is null or empty, and saves to
    /// Construct.PDF at once through this local facade, independently of Save.
    /// </summary>
    public void RemoveSignature(string signatureName)
    {
      PdfFileSignature pdfFileSignature = new PdfFileSignature(PdfDocument);
      if (string.IsNullOrEmpty(signatureName))
      {
        foreach (string name in pdfFileSignature.GetSignNames())
          pdfFileSignature.RemoveSignature(name);
      }
      else
        pdfFileSignature.RemoveSignature(signatureName);
      pdfFileSignature.Save(Construct.PDF);
    }

    public void Encrypt(EncryptionConstruct encryptConstruct)
    {
      // Privileges start from ForbidAll; without IsSetPermission they stay that way, and the
      // permission password stays empty.
      DocumentPrivilege documentPrivilege = DocumentPrivilege.ForbidAll;
      string openPassword = encryptConstruct.OpenPassword;
      string permissionPassword = string.Empty;
      if (encryptConstruct.IsSetPermission)
      {
        permissionPassword = encryptConstruct.PermissionPassword;
        switch (encryptConstruct.PrintAllow)
        {
          case PrintAllow.None:
            // Each choice maps to a numeric allow level; a value outside the listed cases leaves
            // that level as ForbidAll set it.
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
      // Storing the facade makes Save write through it, even when EncryptionLevel matches none of
      // the cases and no encryption was applied.
      fileSecurity = new PdfFileSecurity(PdfDocument);
      switch (encryptConstruct.EncryptionLevel)
      {
        case EncryptionLevel.AES256:
          fileSecurity.EncryptFile(openPassword, permissionPassword, documentPrivilege, KeySize.x256, Algorithm.AES);
          break;
        case EncryptionLevel.AES128:
          fileSecurity.EncryptFile(openPassword, permissionPassword, documentPrivilege, KeySize.x128, Algorithm.AES);
          break;
        case EncryptionLevel.RC40:
          fileSecurity.EncryptFile(openPassword, permissionPassword, documentPrivilege, KeySize.x40, Algorithm.RC4);
          break;
        case EncryptionLevel.RC128:
          fileSecurity.EncryptFile(openPassword, permissionPassword, documentPrivilege, KeySize.x128, Algorithm.RC4);
          break;
      }
    }

    /// <summary>
    /// Decrypts the in-memory document; the change reaches disk only through PdfDocument.Save,
    /// which Save calls when no facade field is set.
    /// </summary>
    public void Decrypt() => PdfDocument.Decrypt();

    /// <summary>
    /// Writes the session's result. Each non-null facade (form, then signature, then security)
    /// saves to the same path, and PdfDocument.Save runs only when none is set. ExistingFile
    /// sessions save to Construct.PDF or, with SaveAs, to the closing construct's path; NewFile
    /// sessions always save to Construct.PDF.
    /// </summary>
    public void Save(PDFClosingContruct pdfClosingContruct)
    {
      if (Construct.PDFSessionType == PDFSessionType.ExistingFile)
      {
        if (pdfClosingContruct.PDFEndSessionSave == PDFEndSessionSave.Save)
        {
          if (PdfForm != null)
            PdfForm.Save(Construct.PDF);
          if (PdfSign != null)
            PdfSign.Save(Construct.PDF);
          if (fileSecurity != null)
            fileSecurity.Save(Construct.PDF);
          if (PdfForm == null && PdfSign == null && fileSecurity == null)
            PdfDocument.Save(Construct.PDF);
        }
        else
        {
          // End-session values other than Save and SaveAs write nothing.
          if (pdfClosingContruct.PDFEndSessionSave != PDFEndSessionSave.SaveAs)
            return;
          if (PdfForm != null)
            PdfForm.Save(pdfClosingContruct.PDF);
          if (PdfSign != null)
            PdfSign.Save(pdfClosingContruct.PDF);
          if (fileSecurity != null)
            fileSecurity.Save(pdfClosingContruct.PDF);
          if (PdfForm != null || PdfSign != null || fileSecurity != null)
            return;
          // Without facades, SaveAs picks the format from the extension, compared
          // case-insensitively: ".pdf", ".doc" or ".html", so "out.HTML" saves as HTML; any other
          // extension writes nothing.
          string extension = Path.GetExtension(pdfClosingContruct.PDF);
          if (string.Equals(extension, ".pdf", StringComparison.InvariantCultureIgnoreCase))
            PdfDocument.Save(pdfClosingContruct.PDF);
          else if (string.Equals(extension, ".doc", StringComparison.InvariantCultureIgnoreCase))
          {
            PdfDocument.Save(pdfClosingContruct.PDF, SaveFormat.Doc);
          }
          else
          {
            if (!string.Equals(extension, ".html", StringComparison.InvariantCultureIgnoreCase))
              return;
            PdfDocument.Save(pdfClosingContruct.PDF, SaveFormat.Html);
          }
        }
      }
      else
      {
        // A NewFile session saves to Construct.PDF whatever PDFEndSessionSave holds.
        if (Construct.PDFSessionType != PDFSessionType.NewFile)
          return;
        if (PdfForm != null)
          PdfForm.Save(Construct.PDF);
        if (PdfSign != null)
          PdfSign.Save(Construct.PDF);
        if (fileSecurity != null)
          fileSecurity.Save(Construct.PDF);
        if (PdfForm != null || PdfSign != null || fileSecurity != null)
          return;
        PdfDocument.Save(Construct.PDF);
      }
    }

    /// <summary>
    /// Save runs before Dispose, so the facades and the document are still open while the file is
    /// written.
    /// </summary>
    public void EndSession(PDFClosingContruct pdfClosingContruct)
    {
      Save(pdfClosingContruct);
      Dispose();
    }

    /// <summary>
    /// Releases the facades and the side documents first and PdfDocument last; the flag is set only
    /// at the end, and a second call returns at once.
    /// </summary>
    public void Dispose()
    {
      if (_isDisposed)
        return;
      PdfForm?.Dispose();
      InsertDocument?.Dispose();
      MergeDocument?.Dispose();
      PdfSign?.Close();
      fileSecurity?.Dispose();
      fileStamp?.Dispose();
      PdfDocument?.Dispose();
      _isDisposed = true;
    }
  }
}

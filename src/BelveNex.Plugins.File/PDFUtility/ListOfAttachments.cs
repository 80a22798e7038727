/*
 * Opens a PDF with Aspose.Pdf and returns the names of its embedded files; the constructor sets
 * the library license first.
 */
using Aspose.Pdf;
using System.Collections.Generic;

namespace BelveNex.Plugins.File.PDFUtility
{
    public class ListOfAttachments
    {
        public ListOfAttachments()
        {
            License license =  new License();
            license.SetLicense("Aspose.Total.lic");
            license.Embedded = true;
        }

        public List<string> AllAttachments(string fileName)
        {
            List<string> currentListAttachments = new List<string>();
            // The document is opened before the try, so a file that fails to load throws straight
            // out with nothing to dispose; once opened it is disposed even if reading fails, and a
            // PDF with no attachments gives an empty list.
            Aspose.Pdf.Document document = new Aspose.Pdf.Document(fileName);
 
            try
            {
                foreach (FileSpecification attachment in document.EmbeddedFiles)
                {
                    currentListAttachments.Add(attachment.Name);
                }
            }
            finally
            {
                if (document != null)
                {
                    document.Dispose();
                }
            }

            return currentListAttachments;
        }
    }
}

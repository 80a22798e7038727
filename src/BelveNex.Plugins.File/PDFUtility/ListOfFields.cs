/*
 * Sets the Aspose license on construction and lists a PDF's form field names through the Form
 * facade.
 */
using Aspose.Pdf;
using System.Collections.Generic;

namespace BelveNex.Plugins.File.PDFUtility
{
    public class ListOfFields
    {
        public ListOfFields()
        {
            License license = new License();
            license.SetLicense("Aspose.Total.lic");
            license.Embedded = true;
        }

        public List<string> AllFields(string fileName)
        {
            List<string> currentListOfFields = new List<string>();
            Aspose.Pdf.Facades.Form document = new Aspose.Pdf.Facades.Form(fileName);

            try
            {
                // FieldNames is copied into a new list, and Close in the finally runs even if
                // reading fails; a PDF without fields gives an empty list.
                string[] fields = document.FieldNames;
                foreach (string field in fields)
                {
                    currentListOfFields.Add(field);
                }
            }
            finally
            {
                document.Close();
            }

            return currentListOfFields;
        }
    }
}

/*
 * A base class whose constructor loads the Aspose.Pdf license file for its subclasses.
 */
namespace BelveNex.Plugins.File.Utility
{
    public class PdfBase
    {
        protected PdfBase()
        {
            var license = new Aspose.Pdf.License();
            license.SetLicense("Aspose.Pdf.lic");
        }
    }
}

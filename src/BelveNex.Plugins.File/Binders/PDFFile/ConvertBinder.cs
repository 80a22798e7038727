namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for convert: only the session values (convert has no parameters of its own);
    /// a file saved as DESTINATION gets the format of its extension (.pdf, .doc, .html), as PdfClient.Save does.
    /// </summary>
    public class ConvertBinder : SessionBinder
    {
    }
}

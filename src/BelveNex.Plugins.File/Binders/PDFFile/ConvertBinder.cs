namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for convert: only the session values (the first commit gives convert no parameters of its own);
    /// a file saved as DESTINATION gets the format of its extension (.pdf, .doc, .html), as PdfClient.Save does.
    /// </summary>
    public class ConvertBinder : SessionBinder
    {
    }
}

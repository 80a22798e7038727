namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Base of the steps that read a PDF: the session named by SESSION, or the existing file SOURCE (with its PASSWORD).
    /// </summary>
    public class SessionReaderBinder : SessionExistingFileBinder
    {
    }
}

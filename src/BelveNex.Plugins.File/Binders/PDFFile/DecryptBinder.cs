namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for decrypt: the PDF opened with its PASSWORD (or the session's) is saved without encryption.
    /// </summary>
    public class DecryptBinder : SessionBinder
    {
    }
}

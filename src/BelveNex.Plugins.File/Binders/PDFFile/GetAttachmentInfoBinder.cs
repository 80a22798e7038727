namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for get attachment info: the document's attachments into the dataset RESULTDATASET.
    /// </summary>
    public class GetAttachmentInfoBinder : SessionDatasetBinder
    {
    }
}

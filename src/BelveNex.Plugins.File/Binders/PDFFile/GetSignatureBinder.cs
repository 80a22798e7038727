namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for get signature: the document's signatures into the dataset RESULTDATASET.
    /// </summary>
    public class GetSignatureBinder : SessionDatasetBinder
    {
    }
}

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for get info: the document's information into the dataset RESULTDATASET.
    /// </summary>
    public class GetInfoBinder : SessionDatasetBinder
    {
    }
}

/*
 * Base for steps that read a document into a named dataset. It adds only RESULTDATASET on top of
 * SessionReaderBinder's settings, reading it after the base Load and writing it after the base
 * Save.
 */
namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Base of the steps that read a document into the dataset RESULTDATASET.
    /// </summary>
    public class SessionDatasetBinder : SessionReaderBinder
    {
        #region Constants

        private const string PDataset = "RESULTDATASET";

        #endregion

        #region Data

        private string _Dataset;

        #endregion

        #region Properties

        public string Dataset
        {
            get { return _Dataset; }
            set
            {
                _Dataset = value;
                RaisePropertyChanged("Dataset");
            }
        }

        #endregion

        #region Wrapped Properties

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// </summary>
        public string RDataset
        {
            get
            {
                // Only null throws. A missing RESULTDATASET loads as null and fails here.
                if (Dataset == null)
                    throw new MissingRequiredParameterException(PDataset);
                return Dataset;
            }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // A missing key gives null, not an error.
            Dataset = p.GetString(PDataset, null);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // Written unconditionally, even when null.
            p.Set(PDataset, Dataset);
        }

        #endregion
    }
}

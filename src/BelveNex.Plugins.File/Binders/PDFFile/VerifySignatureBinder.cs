/*
 * Moves the settings of a signature verification step between an AmlParam and bindable properties.
 * These are the signature name and the dataset that receives the result. Both are read with a null
 * fallback after the base Load and written unconditionally after the base Save, so a missing value
 * only fails when its R property is read.
 */
namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for verify signature: the signature SIGNATURENAME is verified into the dataset RESULTDATASET.
    /// </summary>
    public class VerifySignatureBinder : SessionBinder
    {
        #region Constants

        private const string PSignName = "SIGNATURENAME";
        private const string PDataset = "RESULTDATASET";

        #endregion

        #region Data

        private string _SignName;
        private string _Dataset;

        #endregion

        #region Properties

        public string SignName
        {
            get { return _SignName; }
            set
            {
                _SignName = value;
                RaisePropertyChanged("SignName");
            }
        }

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
        public string RSignName
        {
            get
            {
                // Only null throws. An empty name is returned as it is.
                if (SignName == null)
                    throw new MissingRequiredParameterException(PSignName);
                return SignName;
            }
        }

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// </summary>
        public string RDataset
        {
            get
            {
                // Only null throws, for a RESULTDATASET that Load found missing.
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

            // A missing key gives null, without any error at load time.
            SignName = p.GetString(PSignName, null);
            Dataset = p.GetString(PDataset, null);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // Both keys are written even when null.
            p.Set(PSignName, SignName);
            p.Set(PDataset, Dataset);
        }

        #endregion
    }
}

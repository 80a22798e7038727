/*
 * Maps the clear-signature action to removing either every signature or the one named by
 * SIGNATURENAME. Load infers the RemoveSignature mode from whether that key is present. Save
 * writes the name only in by-name mode, so the all-signatures choice is stored as no key at all
 * and reloads as All.
 */
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for clear signature: all signatures, or the signature SIGNATURENAME.
    /// </summary>
    public class ClearSignatureBinder : SessionBinder
    {
        #region Constants

        private const string PSignName = "SIGNATURENAME";

        #endregion

        #region Data

        private RemoveSignature _RemoveSignature;
        private string _SignName;

        #endregion

        #region Properties

        public RemoveSignature RemoveSignature
        {
            get { return _RemoveSignature; }
            set
            {
                _RemoveSignature = value;
                RaisePropertyChanged("RemoveSignature");
            }
        }

        public string SignName
        {
            get { return _SignName; }
            set
            {
                _SignName = value;
                RaisePropertyChanged("SignName");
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
                // In All mode Load never fills SignName, so reading this then throws unless
                // SignName was set through the property.
                if (SignName == null)
                    throw new MissingRequiredParameterException(PSignName);
                return SignName;
            }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // Presence alone selects by-name mode; a SIGNATURENAME with an empty value still
            // chooses SignName.
            if (p.Has(PSignName))
            {
                SignName = p.GetString(PSignName);
                RemoveSignature = RemoveSignature.SignName;
            }
            else
                RemoveSignature = RemoveSignature.All;
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // In All mode nothing is written, and that absence is what makes Load pick All again.
            if (RemoveSignature == RemoveSignature.SignName)
                p.Set(PSignName, SignName);
        }

        #endregion
    }
}

/*
 * Moves the sign action's parameters between an AmlParam and bindable properties. SignPassword
 * holds the value returned by context.Decrypt on Load, and Save stores only the result of
 * context.Encrypt. Page, position and size are strings with string defaults. Save leaves out each
 * one equal to its default, and the R-properties pass them with their key names to
 * PageNumber.GetInt to get integers.
 */
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Utility;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for sign: signs with the certificate CERTIFICATE (and its password, saved encrypted) on a page
    /// (the values of SignatureConstruct).
    /// </summary>
    public class AddSignatureBinder : SessionBinder
    {
        #region Constants

        private const string PSignFile = "CERTIFICATE";
        /// <summary>
        /// The stored value is the output of context.Encrypt, not the password as typed.
        /// </summary>
        private const string PSignPassword = "CERTIFICATEPASSWORD";
        private const string PSignatureType = "SIGNATURETYPE";
        private const string PSignContact = "CONTACT";
        private const string PSignLocation = "LOCATION";
        private const string PSignReason = "REASON";
        private const string PSignImage = "IMAGE";
        private const string PPage = "PAGE";
        /// <summary>
        /// X and Y are held in LeftMargin and CenterMargin.
        /// </summary>
        private const string PLeftMargin = "X";
        private const string PCenterMargin = "Y";
        private const string PWidth = "WIDTH";
        private const string PHeight = "HEIGHT";
        private const string PIsVisible = "VISIBLE";

        /// <summary>
        /// Defaults are strings so Save can compare against them with Equals; the page defaults to
        /// the first.
        /// </summary>
        private const string Default_Page = "1";
        private const string Default_Position = "10";
        private const string Default_Width = "200";
        private const string Default_Height = "100";

        #endregion

        #region Data

        private string _SignFile;
        private string _SignPassword;
        private SignatureType _SignatureType;
        private string _SignContact;
        private string _SignLocation;
        private string _SignReason;
        private string _SignImage;
        private string _Page;
        private string _LeftMargin;
        private string _CenterMargin;
        private string _Width;
        private string _Height;
        private bool _IsVisible;

        #endregion

        #region Properties

        /// <summary>
        /// Certificate file (.pfx)
        /// </summary>
        public string SignFile
        {
            get { return _SignFile; }
            set
            {
                _SignFile = value;
                RaisePropertyChanged("SignFile");
            }
        }

        /// <summary>
        /// Password of the certificate file
        /// </summary>
        public string SignPassword
        {
            get { return _SignPassword; }
            set
            {
                _SignPassword = value;
                RaisePropertyChanged("SignPassword");
            }
        }

        public SignatureType SignatureType
        {
            get { return _SignatureType; }
            set
            {
                _SignatureType = value;
                RaisePropertyChanged("SignatureType");
            }
        }

        public string SignContact
        {
            get { return _SignContact; }
            set
            {
                _SignContact = value;
                RaisePropertyChanged("SignContact");
            }
        }

        public string SignLocation
        {
            get { return _SignLocation; }
            set
            {
                _SignLocation = value;
                RaisePropertyChanged("SignLocation");
            }
        }

        public string SignReason
        {
            get { return _SignReason; }
            set
            {
                _SignReason = value;
                RaisePropertyChanged("SignReason");
            }
        }

        /// <summary>
        /// Image shown as the signature's appearance; none when empty
        /// </summary>
        public string SignImage
        {
            get { return _SignImage; }
            set
            {
                _SignImage = value;
                RaisePropertyChanged("SignImage");
            }
        }

        public string Page
        {
            get { return _Page; }
            set
            {
                _Page = value;
                RaisePropertyChanged("Page");
            }
        }

        /// <summary>
        /// X of the signature's rectangle (SignatureConstruct.X)
        /// </summary>
        public string LeftMargin
        {
            get { return _LeftMargin; }
            set
            {
                _LeftMargin = value;
                RaisePropertyChanged("LeftMargin");
            }
        }

        /// <summary>
        /// Y of the signature's rectangle (SignatureConstruct.Y)
        /// </summary>
        public string CenterMargin
        {
            get { return _CenterMargin; }
            set
            {
                _CenterMargin = value;
                RaisePropertyChanged("CenterMargin");
            }
        }

        public string Width
        {
            get { return _Width; }
            set
            {
                _Width = value;
                RaisePropertyChanged("Width");
            }
        }

        public string Height
        {
            get { return _Height; }
            set
            {
                _Height = value;
                RaisePropertyChanged("Height");
            }
        }

        public bool IsVisible
        {
            get { return _IsVisible; }
            set
            {
                _IsVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }

        #endregion

        #region Wrapped Properties

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// </summary>
        public string RSignFile
        {
            get
            {
                // Load passes null as the default, so an absent CERTIFICATE makes this throw.
                if (SignFile == null)
                    throw new MissingRequiredParameterException(PSignFile);
                return SignFile;
            }
        }

        public int RPage
        {
            // The conversion runs at each read, so a Page changed after Load is used.
            get { return PageNumber.GetInt(PPage, Page); }
        }

        public int RLeftMargin
        {
            get { return PageNumber.GetInt(PLeftMargin, LeftMargin); }
        }

        public int RCenterMargin
        {
            get { return PageNumber.GetInt(PCenterMargin, CenterMargin); }
        }

        public int RWidth
        {
            get { return PageNumber.GetInt(PWidth, Width); }
        }

        public int RHeight
        {
            get { return PageNumber.GetInt(PHeight, Height); }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            SignFile = p.GetString(PSignFile, null);
            // Decryption happens only for a non-empty stored value. An absent or empty one leaves
            // SignPassword as it was, which is null on a new instance.
            string encrypted = p.GetString(PSignPassword);
            if (!string.IsNullOrEmpty(encrypted))
                SignPassword = context.Decrypt(encrypted);
            // PKCS1 is used when SIGNATURETYPE is absent.
            SignatureType = p.GetEnum<SignatureType>(PSignatureType, SignatureType.PKCS1);
            SignContact = p.GetString(PSignContact);
            SignLocation = p.GetString(PSignLocation);
            SignReason = p.GetString(PSignReason);
            // No default is given here; per the property's note, an empty value means no image
            // appearance.
            SignImage = p.GetString(PSignImage);
            Page = p.GetString(PPage, Default_Page);
            LeftMargin = p.GetString(PLeftMargin, Default_Position);
            CenterMargin = p.GetString(PCenterMargin, Default_Position);
            Width = p.GetString(PWidth, Default_Width);
            Height = p.GetString(PHeight, Default_Height);
            // The signature is visible unless VISIBLE is stored as false.
            IsVisible = p.GetBoolean(PIsVisible, true);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(PSignFile, SignFile);
            // An empty or null password writes no key, so the next Load skips decryption and
            // leaves SignPassword unset.
            if (!string.IsNullOrEmpty(SignPassword))
                p.Set(PSignPassword, context.Encrypt(SignPassword));
            p.Set(PSignatureType, SignatureType, false);
            // Contact, location, reason and image are written whatever their values; only the
            // numeric fields and visibility are left out at default.
            p.Set(PSignContact, SignContact);
            p.Set(PSignLocation, SignLocation);
            p.Set(PSignReason, SignReason);
            p.Set(PSignImage, SignImage);
            // Page "1" is omitted and "3" is written, and an absent PAGE reloads as "1".
            if (!Page.Equals(Default_Page))
                p.Set(PPage, Page);
            if (!LeftMargin.Equals(Default_Position))
                p.Set(PLeftMargin, LeftMargin);
            if (!CenterMargin.Equals(Default_Position))
                p.Set(PCenterMargin, CenterMargin);
            if (!Width.Equals(Default_Width))
                p.Set(PWidth, Width);
            if (!Height.Equals(Default_Height))
                p.Set(PHeight, Height);
            // VISIBLE is written only when false, because Load already defaults it to true.
            if (!IsVisible)
                p.Set(PIsVisible, IsVisible);
        }

        #endregion
    }
}

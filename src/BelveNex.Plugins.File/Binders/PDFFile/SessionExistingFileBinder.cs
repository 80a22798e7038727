/*
 * Base binder for PDF steps that work either on an open session or directly on a PDF file. Load
 * picks the mode from the presence of a SESSION key. Only in file mode does it read the source
 * path, the password, the save type and, for SaveAs, the destination. Save branches on
 * ResourceTypeConnection and writes the matching keys. The add and delete annotation binders
 * derive from it and call its Load and Save before handling their own keys. The password is held
 * decrypted in the property and encrypted through the context whenever it is saved.
 */
using BelveNex.Common.Constants;
using BelveNex.Common.Utilities;
using BelveNex.Plugins.File.Actions;


namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// This class provides configuration data binding for Session and file.
    /// </summary>
    public class SessionExistingFileBinder : GenericBinder
    {
        #region --- Private Members ---

        private ResourceTypeConnection _ResourceTypeConnection;
        private string _ConnectionType;
        private bool _UseSession;
        private string _ExistingPDF;
        private string _Password;
        private PDFEndSessionSaveMini _PDFEndSessionSaveMini;
        private string _PDFDestination;
        #endregion

        #region --- Private Constants ---

        private const string PExistingPDF = "SOURCE";
        private const string PPassword = "PASSWORD";
        private const string PPDFEndSessionSaveMini = "SAVETYPE";
        /// <summary>
        /// Public default save type, equal to the value Load falls back to when SAVETYPE is absent.
        /// </summary>
        public const PDFEndSessionSaveMini Default_PDFEndSessionSaveMini = PDFEndSessionSaveMini.Save;
        private const string PPDFDestination = "DESTINATION";

        #endregion

        #region --- Public Properties ---

        public ResourceTypeConnection ResourceTypeConnection
        {
            get { return _ResourceTypeConnection; }
            set 
            { 
                _ResourceTypeConnection = value; 
                RaisePropertyChanged("ResourceTypeConnection");
            }
        }

        public string ConnectionType
        {
            get { return _ConnectionType; }
            set
            {
                _ConnectionType = value;
                RaisePropertyChanged("ConnectionType");
            }
        }

        public bool UseSession
        {
            get { return _UseSession; }
            set 
            {
                _UseSession = value;
                RaisePropertyChanged("UseSession");
            }
        }

        public string ExistingPDF
        {
            get { return _ExistingPDF; }
            set 
            { 
                _ExistingPDF = value; 
                RaisePropertyChanged("ExistingPDF");
            }
        }

        public string Password
        {
            get { return _Password; }
            set 
            {
                _Password = value; 
                RaisePropertyChanged("Password");
            }
        }

        public PDFEndSessionSaveMini PDFEndSessionSaveMini
        {
            get { return _PDFEndSessionSaveMini; }
            set 
            { 
                _PDFEndSessionSaveMini = value; 
                RaisePropertyChanged("PDFEndSessionSaveMini");
            }
        }

        public string PDFDestination
        {
            get { return _PDFDestination; }
            set 
            { 
                _PDFDestination = value;
                RaisePropertyChanged("PDFDestination");
            }
        }

        /// <summary>
        /// Null check only: the path must have been loaded or set, but an empty path is returned as
        /// is.
        /// </summary>
        public string RExistingPDF
        {
            get
            {
                if (ExistingPDF == null) throw new MissingRequiredParameterException(PExistingPDF);
                return ExistingPDF;
            }
        }

        public string RPDFDestination
        {
            get
            {
                if (PDFDestination == null) throw new MissingRequiredParameterException(PPDFDestination);
                return PDFDestination;
            }
        }
        #endregion

        #region -- Public Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // The session name is read in both modes; Save writes it back only in Session mode.
            SessionName = context.Info.Action.GetSessionName(p);

            ConnectionType = "Connection";
            // Only the presence of SESSION matters here, not its value. ConnectionType, UseSession
            // and ResourceTypeConnection are set together so they agree.
            if (p.Has("SESSION"))
            {
                ConnectionType = "Session";
                UseSession = true;
                ResourceTypeConnection = Actions.ResourceTypeConnection.Session;
            }
            else
            {
                UseSession = false;
                ResourceTypeConnection = Actions.ResourceTypeConnection.File;
            }

            if (!UseSession)
            {
                ExistingPDF = p.GetString(PExistingPDF);
                string enc = p.GetString(PPassword);
                // An absent or empty PASSWORD skips decryption and leaves Password unchanged.
                if (!string.IsNullOrEmpty(enc)) Password = context.Decrypt(enc);

                PDFEndSessionSaveMini = p.GetEnum<PDFEndSessionSaveMini>(PPDFEndSessionSaveMini, PDFEndSessionSaveMini.Save);

                // DESTINATION is loaded only for SaveAs; with the default Save it stays unset, and
                // RPDFDestination would throw.
                if (PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                {
                    PDFDestination = p.GetString(PPDFDestination);
                }
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // ResourceTypeConnection, not UseSession, decides what is written. UseSession is then
            // reset to match it, since the two can be set independently through their setters.
            if (ResourceTypeConnection == Actions.ResourceTypeConnection.File)
            {
                p.Set(PExistingPDF, ExistingPDF);
                // Password is written encrypted, and only when non-empty, matching the decryption
                // check in Load.
                if (!string.IsNullOrEmpty(Password)) p.Set(PPassword, context.Encrypt(Password));
                // SAVETYPE is omitted for the default Save, which Load restores; DESTINATION is
                // written only for SaveAs.
                if (PDFEndSessionSaveMini != PDFEndSessionSaveMini.Save)
                {
                    p.Set(PPDFEndSessionSaveMini, PDFEndSessionSaveMini);
                }
                if (PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                {
                    p.Set(PPDFDestination, PDFDestination);
                }
                UseSession = false;
            }
            else
            {
                context.Info.Action.SetSessionName(p, SessionName);
                UseSession = true;
            }
        }

        #endregion
    }
}

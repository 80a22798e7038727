/*
 * Moves the settings of a compression step between a stored AmlParam and bindable properties that
 * raise change notifications. Load reads the parameters and Save writes them back, leaving out
 * dependent values whose parent option is off. Setting Type runs LoadPreCondition, which looks up
 * that format's TypeConfig and sets whether a compression level applies, whether a password is
 * allowed, the slider range and tick marks, and the default level. The Compressionlvl setter then
 * clamps any numeric level to that format's range. Type must therefore be set before
 * Compressionlvl.
 */
using BelveNex.Common.ScriptDesigner;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Constructs;
using BelveNex.Plugins.Utilities;
using System;
using System.Windows.Media;

namespace BelveNex.Plugins.File.Binders.Compression
{
    public class CompressBinder : GenericBinder
    {
        private const string ParamSource = "SOURCE";
        private const string ParamArchiveFile = "ARCHIVEFILE";
        private const string ParamCompressionType = "TYPE";
        private const string ParamCompressionLvl = "COMPRESSION";
        private const string ParamPassword = "PASSWORD";
        private const string ParamAttrFilter="ATTRFILTER";
        private const string PIncludeSubFolders = "SUBFOLDERS";
        private const string PPreserveFolderStructure = "KEEPFOLDERSTRUCT";
        private const string POnlyFolderStructure = "ONLYFOLDERSTRUCT";
        private const string PTransferOption = "TRANSFEROPTION";
        private const string PResume = "RESUME";
        private const string PAppend = "APPEND";
        private const string POverwriteIfExist = "OVERWRITE";
        private const string POverwriteNewer = "ISNEWER";
        private const string POverwriteIfAtDestination = "ONLYIFEXIST";
        private const string PPreserveDateTime = "KEEPDATETIME";
        private const string PMatchCase = "MATCHCASE";
        private const string PTransferMode = "TRANSFERTYPE";
        private const string PValidateChecksum = "VALIDATECHECKSUM";
        private const string PChecksumType = "CHECKSUMTYPE";
        private const string PTimeZone = "TIMEZONE";
        private const string PExcludeMask = "EXCLUDE";
        private const string PExcludeRegularExpression = "RE";
        private const string PIfNewerThan = "ISNEWERTHAN";
        private const string PIfOlderThan = "ISOLDERTHAN";
        public const string PResetArchiveFlag = "ARCHIVETURNOFF";
        private const string PAttributeFilter = "ATTRFILTER";

        private string _Source;
        private string _ArchiveFile;
        private CompressionTypes _Type;
        private string _Compressionlvl;
        /// <summary>
        /// Copied from the selected format's TypeConfig by LoadPreCondition; when true, Save writes
        /// the compression level.
        /// </summary>
        private bool _bcomplvl;
        private string _lvlDescription;
        /// <summary>
        /// The choice to protect the archive with a password; Save writes Password only while this
        /// is true.
        /// </summary>
        private bool _bpassword;
        /// <summary>
        /// Whether the selected format accepts a password at all; setting it to false through
        /// ipassword also clears _bpassword.
        /// </summary>
        private bool _ipassword;
        private string _Password;
        private string _AttriFilter;


        /// <summary>
        /// These plain fields raise no change notification, unlike the properties that Load and
        /// Save use further down.
        /// </summary>
        private bool _bAppend;
        private bool _bSubfolder;
        private bool _bOverwrite;
        private bool _bnewer;
        private string _Mask;
        private bool _bFolderStruct;
        private bool _bArchiveAttributeOff;

       

        private string _MinVal;
        private string _MaxVal;
        private bool _bEnableSlider;
        /// <summary>
        /// Created on first read by the Ticks getter, so callers never see null.
        /// </summary>
        private DoubleCollection _Ticks;

        private bool _OverwriteIfExist;
        private bool _OverwriteNewer;
        private bool _IncludeSubFolders;
        private bool _PreserveFolderStructure;
        private bool _Append;
        private bool _ResetArchiveFlag;
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;
        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;
        /// <summary>
        /// Creates the sub-binders up front so that Load can assign their expressions and filters
        /// without null checks.
        /// </summary>
        public CompressBinder()
        {
            AttributesBinder = new FileAttributesBinder();
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
        }
        /// <summary>
        /// Reads the TypeConfig for the current Type and sets the level-related UI state from it;
        /// it runs on every Type assignment and also resets Compressionlvl to that format's default
        /// level.
        /// </summary>
        private void LoadPreCondition()
        {
            FormatInfo _FormatInfo = new FormatInfo();
            // The lookup is keyed by the enum value, so every CompressionTypes value used must
            // have an entry in dic.
            TypeConfig _Config = _FormatInfo.dic[Type];

            bcomplvl = _Config.bcomplvl;
            ipassword = _Config.ipassword;
            // Cleared on every run so that switching formats never leaves tick marks from the
            // previous format's range.
            Ticks.Clear();
          
            // For a format without a level, the slider flag and the MinVal and MaxVal strings keep
            // whatever the previous format set; only the ticks are emptied.
            if (_Config.bcomplvl)
            {
                bEnableSlider = true;
              
                    MinVal = _Config.minlvl.ToString();
                    MaxVal = _Config.maxlvl.ToString();
                    Compressionlvl = _Config.defaultlvl.ToString();
                    // One tick per integer step, both ends included; for example minlvl 1 and
                    // maxlvl 5 give ticks 1, 2, 3, 4, 5.
                    for (int i = _Config.minlvl; i <= _Config.maxlvl; i++)
                    {
                        Ticks.Add(i);
                    }
                
               
            }
        }

        public string Source
        {
            get { return _Source; }
            set
            {
                _Source = value;
                RaisePropertyChanged("Source");
            }
        }


        public string ArchiveFile
        {
            get { return _ArchiveFile; }
            set
            {
                _ArchiveFile = value;
                RaisePropertyChanged("ArchiveFile");
            }
        }





        public CompressionTypes Type
        {
            get { return _Type; }
            set
            {
                
                // The value is stored before LoadPreCondition runs because that method reads Type
                // to choose the config.
                _Type = value;
                LoadPreCondition();
                RaisePropertyChanged("Type");
            }
        }

        /// <summary>
        /// Holds the level as text so a text box and a slider can share it; a numeric entry is
        /// clamped to the current format's range, and a non-numeric entry disables the slider.
        /// </summary>
        public string Compressionlvl
        {
            get { return _Compressionlvl; }
            set
            {
                _Compressionlvl = value;

                FormatInfo _FormatInfo = new FormatInfo();
                TypeConfig _Config = _FormatInfo.dic[Type];

                // Clamping example with minlvl 0 and maxlvl 9: "12" becomes "9", "-3" becomes "0",
                // and "5" is kept.
                if (int.TryParse(_Compressionlvl, out int n))
                {
                    bEnableSlider = true;

                    // Range Validation done here (to keep textbox and slider consistent)
                    if (Convert.ToInt32(_Compressionlvl) > _Config.maxlvl)
                    {
                        _Compressionlvl = _Config.maxlvl.ToString();
                    }
                    if (Convert.ToInt32(_Compressionlvl) < _Config.minlvl)
                    {
                        _Compressionlvl = _Config.minlvl.ToString();
                    }

                }
                else
                {
                    //if the value is empty
                    if (string.IsNullOrWhiteSpace(_Compressionlvl))
                    {
                        bEnableSlider = true;
                    }
                    else
                    {
                        bEnableSlider = false;
                    }
                }



                RaisePropertyChanged("Compressionlvl");
                
            }
        }

        public bool bcomplvl
        {
            get
            {
                return _bcomplvl;
            }
            set
            {
                _bcomplvl = value;
                RaisePropertyChanged("bcomplvl");
            }
        }


        public string lvlDescription
        {
            get
            {
                return _lvlDescription;
            }
            set
            {
                _lvlDescription = value;
                RaisePropertyChanged("lvlDescription");
            }
        }

        public bool bpassword
        {
            get
            {
                return _bpassword;
            }
            set
            {
                _bpassword = value;
                RaisePropertyChanged("bpassword");
            }
        }

        public bool ipassword
        {
            get
            {
                return _ipassword;
            }
            set
            {
                _ipassword = value;
                // When the format stops allowing a password, the user's choice is switched off
                // too, so Save cannot write a password for a format that takes none.
                if (_ipassword == false)
                {
                    bpassword = false;
                }
                RaisePropertyChanged("ipassword");
            }
        }

        public string Password
        {
            get
            {
                return _Password;
            }
            set
            {
                _Password = value;
                RaisePropertyChanged("Password");
            }
        }
        public string AttriFilter
        {
            get
            {
                return _AttriFilter;
            }
            set
            {
                _AttriFilter = value;
                RaisePropertyChanged("AttriFilter");
            }
        }
        public bool bAppend
        {
            get
            {
                return _bAppend;
            }
            set
            {
                _bAppend = value;
            }
        }
        public bool bSubfolder
        {
            get
            {
                return _bSubfolder;
            }
            set
            {
                _bSubfolder = value;
            }
        }
        public bool bOverwrite
        {
            get
            {
                return _bOverwrite;
            }
            set
            {
                _bOverwrite = value;
            }
        }

        public bool bnewer
        {
            get
            {
                return _bnewer;
            }
            set
            {
                _bnewer = value;
            }
        }

        public string Mask
        {
            get
            {
                return _Mask;
            }
            set
            {
                _Mask = value;
            }
        }

        public bool bFolderStruct
        {
            get
            {
                return _bFolderStruct;
            }
            set
            {
                _bFolderStruct = value;
            }
        }

        public bool bArchiveAttributeOff
        {
            get
            {
                return _bArchiveAttributeOff;
            }
            set
            {
                _bArchiveAttributeOff = value;
            }
        }

        public string MinVal
        {
            get { return _MinVal; }
            set
            {
                _MinVal = value;
                RaisePropertyChanged("MinVal");
            }
        }

        public string MaxVal
        {
            get { return _MaxVal; }
            set
            {
                _MaxVal = value;
                RaisePropertyChanged("MaxVal");
            }
        }

        public bool bEnableSlider
        {
            get
            {
                return _bEnableSlider;
            }
            set
            {
                _bEnableSlider = value;
                RaisePropertyChanged("bEnableSlider");
            }
        }
        public DoubleCollection Ticks
        {
            get { if (_Ticks == null) _Ticks = new DoubleCollection(); return _Ticks; }
            // The change notification is raised even when the same collection is assigned again.
            set { if (value != _Ticks) _Ticks = value; RaisePropertyChanged("Ticks"); }
        }



        public bool OverwriteIfExist
        {
            get
            {
                return _OverwriteIfExist;
            }
            set
            {
                _OverwriteIfExist = value;
                RaisePropertyChanged("OverwriteIfExist");
            }
        }
        public bool OverwriteNewer
        {
            get
            {
                return _OverwriteNewer;
            }
            set
            {
                _OverwriteNewer = value;
                RaisePropertyChanged("OverwriteNewer");
            }
        }
        
        public bool IncludeSubFolders
		{
            get
            {
                return _IncludeSubFolders;
            }
            set
            {
                _IncludeSubFolders = value;
                RaisePropertyChanged("IncludeSubFolders");
            }
        }
        public bool PreserveFolderStructure
		{
            get
            {
                return _PreserveFolderStructure;
            }
            set
            {
                _PreserveFolderStructure = value;
                RaisePropertyChanged("PreserveFolderStructure");
            }
        }
        public bool Append
		{
            get
            {
                return _Append;
            }
            set
            {
                _Append = value;
                RaisePropertyChanged("Append");
            }
        }
        
        public bool ResetArchiveFlag
		{
            get
            {
                return _ResetArchiveFlag;
            }
            set
            {
                _ResetArchiveFlag = value;
                RaisePropertyChanged("ResetArchiveFlag");
            }
        }

        public string ExcludeMask
		{
            get
            {
                return _ExcludeMask;
            }
            set
            {
                _ExcludeMask = value;
                RaisePropertyChanged("ExcludeMask");
            }
        }

        public bool ExcludeRegularExpression
		{
            get
            {
                return _ExcludeRegularExpression;
            }
            set
            {
                _ExcludeRegularExpression = value;
                RaisePropertyChanged("ExcludeRegularExpression");
            }
        }

        public bool HasIfNewerThan
        {
            get
            {
                return _HasIfNewerThan;
            }
            set
            {
                _HasIfNewerThan = value;
                RaisePropertyChanged("HasIfNewerThan");
            }
        }

        public DateTimeBinder IfNewerThan { get; private set; }

        public bool HasIfOlderThan
        {
            get
            {
                return _HasIfOlderThan;
            }
            set
            {
                _HasIfOlderThan = value;
                RaisePropertyChanged("HasIfOlderThan");
            }
        }

        public DateTimeBinder IfOlderThan { get; private set; }
        public FileAttributesBinder AttributesBinder { get; private set; }

        #region Required Properties
        public string RSource
        {
            get
            {
                // Only null counts as missing here, so an empty string passes this check.
                if (Source == null)
                    throw new MissingRequiredParameterException(ParamSource);

                return Source;
            }
        }

        public string RArchiveFile
        {
            get
            {
                if (ArchiveFile == null)
                    throw new MissingRequiredParameterException(ParamArchiveFile);

                return ArchiveFile;
            }
        }
        #endregion Required Properties

        /// <summary>
        /// Restores every setting from the stored parameters; dependent flags are read only when
        /// their parent option is on, so otherwise they keep their current values.
        /// </summary>
        public override void Load(AmlParam p, IContext context)
        {
            FormatInfo _FormatInfo = new FormatInfo();
            // Uses the stored type's config so its default level can serve as the fallback when no
            // level is stored.
            TypeConfig _Config = _FormatInfo.dic[p.GetEnum<CompressionTypes>(ParamCompressionType)];

            Source = p.GetString(ParamSource);
            ArchiveFile =p.GetString(ParamArchiveFile);
            // Must come before Compressionlvl, because this setter resets the level to the default
            // and the level setter clamps against this type's range.
            Type = p.GetEnum<CompressionTypes>(ParamCompressionType);
            // Stored level names are converted to numbers before the level is clamped.
            Compressionlvl = BackwardComp(p.GetString(ParamCompressionLvl,_Config.defaultlvl.ToString()));
            // A password is read only when there is a context to decrypt it and a stored value to
            // decrypt.
            if (context != null && !string.IsNullOrEmpty(p.GetString(ParamPassword)))
            {
                // If decryption fails, Password becomes empty while bpassword stays true, so the
                // next Save writes no password.
                try { string enc = p.GetString(ParamPassword); Password = context.Decrypt(enc); }
                catch(DecryptionException) { Password = ""; }
                bpassword = true;
            }

            // OverwriteNewer is read only when overwriting is on, which matches Save writing both
            // keys only in that case.
            OverwriteIfExist = p.GetBoolean(POverwriteIfExist);
            if (OverwriteIfExist)
            {
                OverwriteNewer = p.GetBoolean(POverwriteNewer);
            }

            // PreserveFolderStructure depends on IncludeSubFolders in the same way that
            // OverwriteNewer depends on OverwriteIfExist.
            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
            if (IncludeSubFolders)
            {
                PreserveFolderStructure = p.GetBoolean(PPreserveFolderStructure);
            }

            Append = p.GetBoolean(PAppend);
            ResetArchiveFlag = p.GetBoolean(PResetArchiveFlag);
            ExcludeMask = p.GetString(PExcludeMask);
            if (!string.IsNullOrEmpty(ExcludeMask))
                ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);
            // The Has flags are only ever set to true here, never reset, while the expressions are
            // assigned whether or not the key is present.
            if (p.Has(PIfNewerThan))
                HasIfNewerThan = true;
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);
            if (p.Has(PIfOlderThan))
                HasIfOlderThan = true;
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);
            AttributesBinder.AttributeFilter = p.GetString(PAttributeFilter);
        }
        

        /// <summary>
        /// Writes only what the current state makes meaningful, so a reload through Load gives back
        /// the same settings.
        /// </summary>
        public override void Save(AmlParam p, IContext context)
        {
            p.Set(ParamSource, Source);
            p.Set(ParamArchiveFile,ArchiveFile);
            p.Set(ParamCompressionType,Type);
            // Formats without an adjustable level get no level key, and Load then falls back to
            // that format's default level.
            if(bcomplvl == true)
            {
                p.Set(ParamCompressionLvl, Compressionlvl);
            }
            // An empty password is never written, even when bpassword is true; encryption errors
            // are passed on to the caller.
            if (bpassword == true && !string.IsNullOrEmpty(Password))
            {
                #region encryption

                try
                {
                    p.Set(ParamPassword, context.Encrypt(Password));
                }
                catch (EncryptionException) { throw; }

                #endregion
            }
            // When OverwriteIfExist is false neither key is written, which Load treats as false
            // and leaves OverwriteNewer unread.
            if(OverwriteIfExist)
            {
                p.Set(POverwriteIfExist, OverwriteIfExist);
                p.Set(POverwriteNewer, OverwriteNewer);
            }
            if (IncludeSubFolders)
            {
                p.Set(PIncludeSubFolders, IncludeSubFolders);
                p.Set(PPreserveFolderStructure, PreserveFolderStructure);
            }

            p.Set(PAppend, Append);
            p.Set(PResetArchiveFlag, ResetArchiveFlag);
            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }
            // Each date expression is saved only while its Has flag is on, so an expression typed
            // in with the flag off is dropped on save.
            if (HasIfNewerThan)
            {
                p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);
            }
            if (HasIfOlderThan)
            {
                p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);
            }
            // A blank attribute filter is left out rather than saved as an empty value.
            if (!string.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter))
                p.Set(PAttributeFilter, AttributesBinder.AttributeFilter);

            

        }

        /// <summary>
        /// Converts the named levels "none", "super_fast", "fast", "normal" and "max" to "0"
        /// through "4", ignoring case, and returns any other text unchanged; for example "Normal"
        /// gives "3" and "7" stays "7".
        /// </summary>
        private string BackwardComp(string complvl)
        { string _complvl = complvl.ToLower();
            switch (_complvl)
            {
                case "none":
                    complvl = "0";
                    break;
                case "super_fast":
                    complvl = "1";
                    break;
                case "fast":
                    complvl = "2";
                    break;
                case "normal":
                    complvl = "3";
                    break;
                case "max":
                    complvl = "4";
                    break;
                default:
                    break;
            }
            return complvl;
        }
    }
    

}

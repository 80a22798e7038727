/*
 * Loads, holds and saves the settings of a read-from-file action, keyed by the string constants
 * below. Load fills change-notifying properties from an AmlParam, and Save writes them back while
 * leaving out defaults. The RFile and RResultVariable wrappers check for required values when they
 * are read. Partial reading has no key of its own: it is on only when the POSITION key is present,
 * and that flag decides which position keys Save writes.
 */
using BelveNex.Plugins.File.Actions;
using System;

namespace BelveNex.Plugins.File.Binders.File
{
    public class ReadFromFileBinder : GenericBinder
    {
        #region Constants
        /// <summary>
        /// Also passed to RaisePropertyChanged by the File setter, where it matches the property
        /// name, and reported by RFile when the value is missing.
        /// </summary>
        private const string PFile = "File";
        private const string PResultVariable = "RESULTVARIABLE";
        private const string PEncoding = "ENCODING";
        private const string PMaxBytes = "MAXBYTES";
        private const string PPosition = "POSITION";
        private const string PNewPositionVariable = "NEWPOSITIONVARIABLE";
        private const string PBytesVariable = "BYTESVARIABLE";
        private const string PReplaceNull = "REPLACENULL";
        private const string PEOT = "EOT";
        private const string PBackspace = "BACKSPACE";
        private const string PNP = "NP";
        private const string PReplace = "REPLACE";
        private const string PReplaceEOT = "REPLACEEOT";
        private const string PReplaceBackspace = "REPLACEBACKSPACE";
        private const string PReplaceNP = "REPLACENP";
        #endregion
        #region Data

        private string _File;
        private string _ResultVariable;
        private FileEncodingType _EncodingType;
        private string _BytesVariable;
        /// <summary>
        /// Set by Load from the presence of POSITION; Save reads it to decide whether MaxBytes,
        /// POSITION and NEWPOSITIONVARIABLE are written.
        /// </summary>
        private bool _bReadPartialFile;
        /// <summary>
        /// Kept as text, not a number; Load sets "1" when POSITION is absent.
        /// </summary>
        private string _ReadFromPosition;
        private string _MaxBytes;
        private string _NewPositionVariable;
        private bool _ReplaceNull;
        private bool _ReplaceEOT;
        private bool _ReplaceBackspace;
        private bool _ReplaceNP;
        /// <summary>
        /// Replacement text for null characters; Save writes it only while ReplaceNull is true.
        /// </summary>
        private string _Replace;
        private string _EOT;
        private string _Backspace; 
        private string _NP;
        #endregion

        #region Properties

        public string File
        {
            get { return _File; }
            set
            {
                _File = value;
                RaisePropertyChanged(PFile);
            }
        }

        public string ResultVariable
        {
            get { return _ResultVariable; }
            set
            {
                _ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
            }
        }

        public FileEncodingType EncodingType
        {
            get { return _EncodingType; }
            set
            {
                _EncodingType = value;
                RaisePropertyChanged("EncodingType");
            }
        }

        public string BytesVariable
        {
            get { return _BytesVariable; }
            set
            {
                _BytesVariable = value;
                RaisePropertyChanged("BytesVariable");
            }
        }

        public bool bReadPartialFile
        {
            get { return _bReadPartialFile; }
            set
            {
                _bReadPartialFile = value;
                RaisePropertyChanged("bReadPartialFile");
            }
        }

        public string ReadFromPosition
        {
            get { return _ReadFromPosition; }
            set
            {
                _ReadFromPosition = value;
                RaisePropertyChanged("ReadFromPosition");
            }
        }

        public string MaxBytes
        {
            get { return _MaxBytes; }
            set
            {
                _MaxBytes = value;
                RaisePropertyChanged("MaxBytes");
            }
        }

        public string NewPositionVariable
        {
            get { return _NewPositionVariable; }
            set
            {
                _NewPositionVariable = value;
                RaisePropertyChanged("NewPositionVariable");
            }
        }

        public bool ReplaceNull
        {
            get { return _ReplaceNull; }
            set
            {
                _ReplaceNull = value;
                RaisePropertyChanged("ReplaceNull");
            }
        }

        public bool ReplaceEOT
        {
            get { return _ReplaceEOT; }
            set
            {
                _ReplaceEOT = value;
                RaisePropertyChanged("ReplaceEOT");
            }
        }

        public bool ReplaceBackspace
        {
            get { return _ReplaceBackspace; }
            set
            {
                _ReplaceBackspace = value;
                RaisePropertyChanged("ReplaceBackspace");
            }
        }

        public bool ReplaceNP
        {
            get { return _ReplaceNP; }
            set
            {
                _ReplaceNP = value;
                RaisePropertyChanged("ReplaceNP");
            }
        }

        public string Replace
        {
            get { return _Replace; }
            set
            {
                _Replace = value;
                RaisePropertyChanged("Replace");
            }
        }

        public string EOT
        {
            get { return _EOT; }
            set
            {
                _EOT = value;
                RaisePropertyChanged(PEOT);
            }
        }

        public string Backspace
        {
            get { return _Backspace; }
            set
            {
                _Backspace = value;
                RaisePropertyChanged("Backspace");
            }
        }

        public string NP
        {
            get { return _NP; }
            set
            {
                _NP = value;
                RaisePropertyChanged(PNP);
            }
        }

        #endregion
        #region Wrapped Properties
        /// <summary>
        /// Returns File for callers that need a value and throws
        /// MissingRequiredParameterException("File") when it is null, empty or whitespace, so a
        /// blank path fails here rather than later.
        /// </summary>
        public string RFile
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.File))
                    throw new MissingRequiredParameterException(PFile);
                return this.File;
            }
        }

        /// <summary>
        /// Same check as RFile for ResultVariable; the exception names the RESULTVARIABLE key.
        /// </summary>
        public string RResultVariable
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ResultVariable))
                    throw new MissingRequiredParameterException(PResultVariable);
                return ResultVariable;
            }
        }
        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            // Lets the base class load its own settings before this class reads its keys from the
            // same AmlParam.
            base.Load(p, context);

            // Falls back to ANSI when the key is absent, which matches Save leaving the key out
            // for ANSI, so that value round-trips.
            EncodingType = p.GetEnum(PEncoding, FileEncodingType.ANSI);
            this.File = p.GetString(PFile);
            ResultVariable = p.GetString(PResultVariable);
            // The presence of POSITION turns partial reading on, whatever its value;
            // NewPositionVariable and MaxBytes are read only then and otherwise keep what they
            // held before.
            if (p.Has(PPosition))
            {
                bReadPartialFile = true;
                NewPositionVariable = p.GetString(PNewPositionVariable);
                MaxBytes = p.GetString(PMaxBytes);
            }
            else
            {
                bReadPartialFile = false;
            }
            // Read in both branches. For example, with no POSITION key, bReadPartialFile is false
            // and ReadFromPosition is "1", which Save will then not write.
            ReadFromPosition = p.GetString(PPosition, "1");
            BytesVariable = p.GetString(PBytesVariable);
            // Each replace flag and its text are read separately, so a text can load while its
            // flag is false; Save drops such a text.
            ReplaceNull = p.GetBoolean(PReplaceNull);
            Replace = p.GetString(PReplace);
            ReplaceEOT = p.GetBoolean(PReplaceEOT);
            EOT = p.GetString(PEOT);
            ReplaceBackspace = p.GetBoolean(PReplaceBackspace);
            Backspace = p.GetString(PBackspace);
            ReplaceNP = p.GetBoolean(PReplaceNP);
            NP = p.GetString(PNP);
         }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // Written even when null or empty; only RFile and RResultVariable enforce that these
            // have a value.
            p.Set(PFile, this.File);
            p.Set(PResultVariable, ResultVariable);
            // Omitted for ANSI because Load returns ANSI for a missing key.
            if (EncodingType != FileEncodingType.ANSI)
                p.Set(PEncoding, EncodingType);
            // Each key here is skipped when its value is empty. If ReadFromPosition is empty,
            // POSITION is not written, so the next Load sees partial reading as off.
            if (bReadPartialFile)
            {
                if (!string.IsNullOrEmpty(MaxBytes))
                    p.Set(PMaxBytes, MaxBytes);
                if (!string.IsNullOrEmpty(ReadFromPosition))
                    p.Set(PPosition, ReadFromPosition);
                if (!string.IsNullOrEmpty(NewPositionVariable))
                    p.Set(PNewPositionVariable, NewPositionVariable);
            }
            // Written whether or not partial reading is on.
            if (!string.IsNullOrEmpty(BytesVariable))
                p.Set(PBytesVariable, BytesVariable);
            // A false flag leaves out both its own key and its replacement text, so replacement
            // text is saved only alongside a true flag. The EOT, Backspace and NP blocks below
            // follow the same pattern.
            if (ReplaceNull)
            {
                p.Set(PReplaceNull, ReplaceNull);
                if (!String.IsNullOrEmpty(Replace))
                    p.Set(PReplace, Replace);
            }
            if (ReplaceEOT)
            {
                p.Set(PReplaceEOT, ReplaceEOT);
                if (!String.IsNullOrEmpty(EOT))
                    p.Set(PEOT, EOT);
            }
            if (ReplaceBackspace)
            {
                p.Set(PReplaceBackspace, ReplaceBackspace);
                if (!String.IsNullOrEmpty(Backspace))
                    p.Set(PBackspace, Backspace);
            }
            // Last of the four replace pairs; an empty NP text is left out even when ReplaceNP is
            // true.
            if (ReplaceNP)
            {
                p.Set(PReplaceNP, ReplaceNP);
                if (!String.IsNullOrEmpty(NP))
                    p.Set(PNP, NP);
            }
        }
        #endregion
    }
}

/*
 * Holds the settings of a file concatenation step: the two input files, the output file, whether
 * to overwrite, the text encoding, and the filters for subfolders, exclude mask, date limits and
 * attributes. Load reads them after the base binder's own parameters, and Save writes them back,
 * leaving out values that match Load's fallbacks or are switched off. Date limits are saved only
 * while their Has flags are on, and the exclude-regex flag only goes with a non-empty mask. Only
 * FileA and ConcatenatedFile have R accessors that throw MissingRequiredParameterException when
 * blank.
 */
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.Utilities;

namespace BelveNex.Plugins.File.Binders.File
{
    public class ConcatenateFileBinder : GenericBinder
    {
        private const string PFileA = "FILEA";
        private const string PFileB = "FILEB";
        private const string PConcatenatedFile = "CONCATENATEDFILE";
        private const string POverWriteFile = "OVERWRITEFILE";
        private const string PEncoding = "ENCODING";

        private const string PIncludeSubFolders = "SUBFOLDERS";
       
        private const string PExcludeMask = "EXCLUDE";
        private const string PExcludeRegularExpression = "RE";
        private const string PIfNewerThan = "ISNEWERTHAN";
        private const string PIfOlderThan = "ISOLDERTHAN";
        
        private const string PAttributeFilter = "ATTRFILTER";

        private string _FileA;
        private string _FileB;
        private string _ConcatenatedFile;
        private bool _OverwriteFile;        
        private EncodingType _FileEncoding;
       
        private bool _IncludeSubFolders;
        
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;
        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;
        /// <summary>
        /// Creates the sub-binders up front so that Load can assign their values without null
        /// checks.
        /// </summary>
        public ConcatenateFileBinder()
        {
            AttributesBinder = new FileAttributesBinder();
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
        }
        public string FileA
        {
            get
            {
                return _FileA;
            }

            set
            {
                _FileA = value;
                RaisePropertyChanged("FileA");
            }
        }
        public string FileB
        {
            get
            {
                return _FileB;
            }

            set
            {
                _FileB = value;
                RaisePropertyChanged("FileB");
            }
        }
        public string ConcatenatedFile
        {
            get
            {
                return _ConcatenatedFile;
            }

            set
            {
                _ConcatenatedFile = value;
                RaisePropertyChanged("ConcatenatedFile");
            }
        }
        public bool OverwriteFile
        {
            get
            {
                return _OverwriteFile;
            }

            set
            {
                _OverwriteFile = value;
                RaisePropertyChanged("OverwriteFile");
            }
        }
        public EncodingType FileEncoding
		{
            get
            {
                return _FileEncoding;
            }
            set
            {
                _FileEncoding = value;
                RaisePropertyChanged("FileEncoding");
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

        public string RFileA
		{
            get
            {
                if (string.IsNullOrWhiteSpace(FileA))
                    throw new MissingRequiredParameterException(PFileA);
                return FileA;
            }
        }
        public string RConcatenatedFile
		{
            get
            {
                if (string.IsNullOrWhiteSpace(ConcatenatedFile))
                    throw new MissingRequiredParameterException(PConcatenatedFile);
                return ConcatenatedFile;
            }
        }
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            FileA = p.GetString(PFileA); 
            FileB = p.GetString(PFileB);
            ConcatenatedFile = p.GetString(PConcatenatedFile);
            // ANSI is the fallback, so a file saved without an encoding key loads as ANSI.
            FileEncoding = p.GetEnum<EncodingType>(PEncoding, EncodingType.ANSI);
            OverwriteFile = p.GetBoolean(POverWriteFile);
            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);           
            ExcludeMask = p.GetString(PExcludeMask);
            // The regex flag means something only with a mask, so it is read only when a mask was
            // loaded.
            if (!string.IsNullOrEmpty(ExcludeMask))
                ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);
            // The Has flags are only ever set to true in Load and are never cleared, while both
            // expressions are assigned whether or not their keys are present.
            if (p.Has(PIfNewerThan))
                HasIfNewerThan = true;
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);
            if (p.Has(PIfOlderThan))
                HasIfOlderThan = true;
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);
            AttributesBinder.AttributeFilter = p.GetString(PAttributeFilter);
        }


        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PFileA, FileA);
            // FileB is optional; a blank value is left out instead of being saved as empty.
            if (!string.IsNullOrWhiteSpace(FileB))
                p.Set(PFileB, FileB);
            p.Set(PConcatenatedFile, ConcatenatedFile);
            // ANSI is omitted because Load falls back to it, so a save followed by a load keeps
            // the same encoding.
            if (FileEncoding != EncodingType.ANSI)
                p.Set(PEncoding, FileEncoding);
            p.Set(POverWriteFile, OverwriteFile);
            // Overwrite and subfolder flags are always written, whether true or false.
            p.Set(PIncludeSubFolders, IncludeSubFolders);
                     
            // Mask and regex flag are written together, which matches Load reading the flag only
            // when a mask exists.
            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }

            // An expression is kept only while its flag is on; with the flag off, the typed
            // expression is dropped on save.
            if(HasIfNewerThan)
            {
                p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);
            }

            if(HasIfOlderThan)
            {
                p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);
            }

            // Whitespace-only filters are treated as no filter and left out.
            if (!string.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter))
                p.Set(PAttributeFilter, AttributesBinder.AttributeFilter);

        }
    }

  
}

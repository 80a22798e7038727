/*
 * Maps a stored AmlParam record to bindable properties for a file query: a path, a result dataset
 * name, subfolder and case flags, an exclude mask, optional newer/older date bounds and an
 * attribute filter. Load reads every key into the properties, and each setter raises a change
 * notification. Save writes them back but leaves out optional values that are unset or blank. The
 * date bounds and the attribute filter live in child binders built by the constructor. RFile and
 * RResultDataset are the checked accessors used when a value must be present.
 */
using System;
using BelveNex.Plugins.File.Actions;

using BelveNex.Plugins.Utilities;

namespace BelveNex.Plugins.File.Binders.File
{
    public class GetFileMetadataBinder : GenericBinder
    {
        #region Private Constants
        
        /// <summary>
        /// These strings are the keys that Load reads and Save writes. Renaming one means records
        /// saved under the old key no longer supply that value.
        /// </summary>
        private const string PFile = "FILE";
        private const string PResultDataset = "RESULTDATASET";
        private const string PIncludeSubFolders = "SUBFOLDERS";
        private const string PMatchCase = "MATCHCASE";
        private const string PExcludeMask = "EXCLUDE";
        /// <summary>
        /// This flag is read and written only alongside a non-empty exclude mask, so it has no
        /// meaning on its own.
        /// </summary>
        private const string PExcludeRegularExpression = "RE"; 
        private const string PIfNewerThan = "ISNEWERTHAN";
        private const string PIfOlderThan = "ISOLDERTHAN";
        private const string PAttributeFilter = "ATTRFILTER";
        #endregion

        #region Private Fields
    
        private string _File;
        private string _ResultDataset;
        private bool _IncludeSubFolders;
        private bool _MatchCase;
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;
        /// <summary>
        /// Save decides whether to write a date bound from these flags alone, not from whether an
        /// expression is filled in.
        /// </summary>
        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;

        #endregion

        #region Public Properties
        /// <summary>
        /// The child binders have private setters, so the instances created here are the ones Load
        /// and Save read and write through.
        /// </summary>
        public GetFileMetadataBinder()
        {
            this.AttributesBinder = new FileAttributesBinder();
            this.IfNewerThan =new DateTimeBinder();
            this.IfOlderThan = new DateTimeBinder();
        }

        public string File
        {
            get
            {
                return _File;
            }
            set
            {
                _File = value;
                RaisePropertyChanged("File");
            }
        }
        public string ResultDataset
        {
            get
            {
                return _ResultDataset;
            }
            set
            {
                _ResultDataset = value;
                RaisePropertyChanged("ResultDataset");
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
        public bool MatchCase
        {
            get
            {
                return _MatchCase;
            }
            set
            {
                _MatchCase = value;
                RaisePropertyChanged("MatchCase");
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
        
        #region IfNewerThan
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
        #endregion

        #region IfOlderThan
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
        #endregion

        public FileAttributesBinder AttributesBinder { get; private set; }

        #endregion

        #region Required Properties

        /// <summary>
        /// This throws for null, empty or whitespace-only text, for example "  ", and names the
        /// FILE key in the exception. The File property itself accepts any value.
        /// </summary>
        public string RFile
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.File)) throw new MissingRequiredParameterException(PFile);
                return this.File;
            }
        }
        public string RResultDataset
        {
            get
            {
                if (string.IsNullOrWhiteSpace(ResultDataset)) throw new MissingRequiredParameterException(PResultDataset);
                return ResultDataset;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The base state is loaded first, then this binder's keys.
        /// </summary>
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            this.File = p.GetString(PFile);
            ResultDataset = p.GetString(PResultDataset);

            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
            MatchCase = p.GetBoolean(PMatchCase);

            ExcludeMask = p.GetString(PExcludeMask);
            // When the mask is empty, the RE key is not read and ExcludeRegularExpression keeps
            // its current value.
            if (!string.IsNullOrEmpty(ExcludeMask)) ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);

            // Load only ever sets this flag to true; an absent key leaves it as it was. The
            // expression is assigned whether or not the key exists.
            if (p.Has(PIfNewerThan)) HasIfNewerThan = true;
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);
            
            if (p.Has(PIfOlderThan)) HasIfOlderThan = true;
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);

            AttributesBinder.AttributeFilter = p.GetString(PAttributeFilter);
        }

        /// <summary>
        /// IncludeSubFolders and MatchCase are always written. The remaining values are written
        /// only when they are set.
        /// </summary>
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(PFile, this.File);
            p.Set(PResultDataset, ResultDataset);

            p.Set(PIncludeSubFolders, IncludeSubFolders);
            p.Set(PMatchCase, MatchCase);

            // The mask and its regex flag are saved as a pair, which mirrors the check in Load.
            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }

            // An expression entered while HasIfNewerThan is false is not saved.
            if (HasIfNewerThan)
            {
                p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);
            }

            if (HasIfOlderThan)
            {
                p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);            
            }
            
            // This check uses IsNullOrWhiteSpace, while the exclude mask uses IsNullOrEmpty. So a
            // filter of only spaces is dropped, but a mask of only spaces is still saved.
            if(!String.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter))p.Set(PAttributeFilter, AttributesBinder.AttributeFilter);
        }
        #endregion
    }
}

/*
 * Holds the settings of a move step for files or folders and converts them to and from an AmlParam
 * parameter set. The constructor creates the two date binders and the attribute binder once, and
 * Load and Save reach them only through their expression and filter strings. Load reads keys
 * conditionally: folder mode reads only the merge flag, file mode reads the subfolder, structure
 * and archive flags, and the overwrite and exclude sub-options are read only when their parent
 * option is on. Save follows the same conditions, so dependent keys are written only under their
 * parent, and the mode key is omitted when it is File.
 */
using System;
using System.IO;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.Utilities;



namespace BelveNex.Plugins.File.Binders.File
{
    public class MoveBinder : GenericBinder
    {
        #region Private Constants

        /// <summary>
        /// Key names in the parameter set; the public ones can also be referenced from outside this
        /// class.
        /// </summary>
        private const string PFileMode = "MODE";
        private const string PSource = "SOURCE";
        private const string PDestination = "DEST";
        private const string PResultDataset = "RESULTDATASET";
        public const string PIncludeSubFolders = "SUBFOLDERS";
        public const string PPreserveFolderStructure = "KEEPFOLDERSTRUCT";
        public const string PMergeIfFolderExist = "MERGEFOLDER";
        public const string POverwriteIfExist = "OVERWRITE";
        public const string POverwriteNewer = "ISNEWER";
        public const string POverwriteIfAtDestination = "ONLYIFEXIST";
        public const string POverwriteReadOnly = "OVERWRITEREADONLY";
        public const string POverwriteHidden = "OVERWRITEHIDDEN";
        public const string PResetArchiveFlag = "ARCHIVETURNOFF";
        public const string PExcludeMask = "EXCLUDE";
        public const string PExcludeRegularExpression = "RE";
        private const string PIfNewerThan = "ISNEWERTHAN";
        private const string PIfOlderThan = "ISOLDERTHAN";
        private const string PAttributeFilter = "ATTRFILTER";

        #endregion

        /// <summary>
        /// The child binders have private setters, so these instances last for the object's
        /// lifetime, and Load writes into them rather than replacing them.
        /// </summary>
        public MoveBinder()
        {
            AttributesBinder = new FileAttributesBinder();
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
        }

        #region Private Fields

        private FileModeOperation _FileMode;
        private string _Source;
        private string _Destination;
        private string _ResultDataset;        
        private bool _IncludeSubFolders;
        private bool _PreserveFolderStructure;
        private bool _MergeIfFolderExist;
        private bool _OverwriteIfExist;
        private bool _OverwriteNewer;
        private bool _OverwriteIfAtDestination;
        private bool _OverwriteReadOnly;
        private bool _OverwriteHidden;
        private bool _ResetArchiveFlag;
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;
        /// <summary>
        /// Record whether the date limits were present on load, apart from the expression text, and
        /// decide whether Save writes the dates.
        /// </summary>
        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;

        #endregion

        #region Public Properties

        public FileModeOperation FileMode
        {
            get
            {
                return _FileMode;
            }
            set
            {
                _FileMode = value;
                RaisePropertyChanged("FileMode");
            }
        }
        public string Source
        {
            get
            {
                return _Source;
            }
            set
            {
                _Source = value;
                RaisePropertyChanged("Source");
            }
        }
        public string Destination
        {
            get
            {
                return _Destination;
            }
            set
            {
                _Destination = value;
                RaisePropertyChanged("Destination");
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
        public bool MergeIfFolderExist
        {
            get
            {
                return _MergeIfFolderExist;
            }
            set
            {
                _MergeIfFolderExist = value;
                RaisePropertyChanged("MergeIfFolderExist");
            }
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
        public bool OverwriteIfAtDestination
        {
            get
            {
                return _OverwriteIfAtDestination;
            }
            set
            {
                _OverwriteIfAtDestination = value;
                RaisePropertyChanged("OverwriteIfAtDestination");
            }
        }
        public bool OverwriteReadOnly
        {
            get
            {
                return _OverwriteReadOnly;
            }
            set
            {
                _OverwriteReadOnly = value;
                RaisePropertyChanged("OverwriteReadOnly");
            }
        }
        public bool OverwriteHidden
        {
            get
            {
                return _OverwriteHidden;
            }
            set
            {
                _OverwriteHidden = value;
                RaisePropertyChanged("OverwriteHidden");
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

        #region AttributesBinder
        public FileAttributesBinder AttributesBinder { get; private set; }
        #endregion

        #endregion

        #region Required Properties

        /// <summary>
        /// Rejects null, empty and whitespace-only paths; for example "   " throws
        /// MissingRequiredParameterException naming the SOURCE key.
        /// </summary>
        public string RSource
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Source)) throw new MissingRequiredParameterException(PSource);
                return Source;
            }
        }

        /// <summary>
        /// Same check as RSource, reporting the DEST key.
        /// </summary>
        public string RDestination
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Destination)) throw new MissingRequiredParameterException(PDestination);
                return Destination;
            }
        }

        #endregion

        #region Public Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // File is passed as the fallback mode, which matches Save leaving the MODE key out
            // when the mode is File.
            FileMode = p.GetEnum(PFileMode, FileModeOperation.File);
            Source = p.GetString(PSource);
            Destination = p.GetString(PDestination);
            ResultDataset = p.GetString(PResultDataset);
            // Only the options of the chosen mode are read; the other mode's properties keep the
            // values they held before this call.
            if (FileMode == FileModeOperation.Folder)
            {
                MergeIfFolderExist = p.GetBoolean(PMergeIfFolderExist);
            }
            else
            {
                IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);

                // The structure flag is read only when subfolders are included; otherwise
                // PreserveFolderStructure is left unchanged.
                if (IncludeSubFolders)
                {
                    PreserveFolderStructure = p.GetBoolean(PPreserveFolderStructure);
                }
                ResetArchiveFlag = p.GetBoolean(PResetArchiveFlag);
            }

            OverwriteIfExist = p.GetBoolean(POverwriteIfExist);
            // The four overwrite qualifiers are read only when overwriting is on; when it is off
            // they keep their current values.
            if (OverwriteIfExist)
            {
                OverwriteNewer = p.GetBoolean(POverwriteNewer);
                OverwriteIfAtDestination = p.GetBoolean(POverwriteIfAtDestination);
                OverwriteReadOnly = p.GetBoolean(POverwriteReadOnly);
                OverwriteHidden = p.GetBoolean(POverwriteHidden);
            }

            ExcludeMask = p.GetString(PExcludeMask);
            // Uses IsNullOrEmpty, so a whitespace-only mask still counts as present and its
            // regular-expression flag is read.
            if (!string.IsNullOrEmpty(ExcludeMask)) ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);

            // The Has flags are only ever set to true here. The expressions are assigned from
            // GetString whether or not the key exists.
            if (p.Has(PIfNewerThan)) HasIfNewerThan = true;
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);

            if (p.Has(PIfOlderThan)) HasIfOlderThan = true;
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);

            // The raw filter string is handed to the attribute binder as is.
            AttributesBinder.AttributeFilter = p.GetString(PAttributeFilter);
        }
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // Example: Folder mode writes MODE, while File mode writes nothing, and Load's
            // fallback restores File.
            if (FileMode != FileModeOperation.File) p.Set(PFileMode, FileMode);
            p.Set(PSource, Source);
            p.Set(PDestination, Destination);
            // A blank result dataset name is not written, so the key is absent on the next Load.
            if (!string.IsNullOrWhiteSpace(ResultDataset)) p.Set(PResultDataset, ResultDataset);
            // Mirrors Load's mode branch. Example: IncludeSubFolders false with
            // PreserveFolderStructure true writes neither key, so that structure setting is lost
            // on a later Load into a new binder.
            if (FileMode == FileModeOperation.File)
            {
                if (IncludeSubFolders)
                {
                    p.Set(PIncludeSubFolders, IncludeSubFolders);
                    p.Set(PPreserveFolderStructure, PreserveFolderStructure);
                }
                // The archive flag is always written in file mode, even when false.
                p.Set(PResetArchiveFlag, ResetArchiveFlag);
            }
            else
            {
                p.Set(PMergeIfFolderExist, MergeIfFolderExist);
            }

            // When overwriting is off, the OVERWRITE key and all four qualifiers are omitted,
            // matching Load, which reads the qualifiers only when OVERWRITE is true.
            if (OverwriteIfExist)
            {
                p.Set(POverwriteIfExist, OverwriteIfExist);
                p.Set(POverwriteNewer, OverwriteNewer);
                p.Set(POverwriteIfAtDestination, OverwriteIfAtDestination);
                p.Set(POverwriteReadOnly, OverwriteReadOnly);
                p.Set(POverwriteHidden, OverwriteHidden);
            }

            // Same IsNullOrEmpty test as Load, so a whitespace-only mask is saved along with its
            // regular-expression flag.
            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }

            // The date is written only when its Has flag is set, whatever the expression text
            // holds, so a true flag with an empty expression still writes the key.
            if (HasIfNewerThan)
            {
                p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);
            }

            if (HasIfOlderThan)
            {
                p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);
            }

            // Uses IsNullOrWhiteSpace, so a whitespace-only filter, which Load would pass to the
            // binder, is not saved.
            if (!String.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter)) p.Set(PAttributeFilter, AttributesBinder.AttributeFilter);
        }
        #endregion
    }
}

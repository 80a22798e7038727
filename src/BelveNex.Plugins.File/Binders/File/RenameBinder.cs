using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.Utilities;
using System;

namespace BelveNex.Plugins.File.Binders.File
{
    public class RenameBinder : GenericBinder
    {
        #region Constants
        private const string PFileMode = "MODE";
        private const string PSource = "SOURCE";
        private const string PDestination = "DEST";
        private const string PResultDataset = "RESULTDATASET";
        /// <summary>
        /// only used when Source is a folder
        /// </summary>
        public const string PIncludeSubFolders = "SUBFOLDERS";
        /// <summary>
        /// only used when Source is a folder and IncludeSubfolders is true;
        /// </summary>
        public const string PPreserveFolderStructure = "KEEPFOLDERSTRUCT";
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

        #region Data
        private FileModeOperation _FileMode;
        private string _Source;
        private string _Destination;
        private string _ResultDataset;
        private bool _IncludeSubFolders;
        private bool _PreserveFolderStructure;
        private bool _OverwriteIfExist;
        private bool _OverwriteNewer;
        private bool _OverwriteIfAtDestination;
        private bool _OverwriteReadOnly;
        private bool _OverwriteHidden;
        private bool _ResetArchiveFlag;
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;
        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;
        #endregion

        #region Constructors
        public RenameBinder()
        {
            AttributesBinder = new FileAttributesBinder();
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Mode of operation (File or Folder)
        /// </summary>
        public FileModeOperation FileMode
        {
            get { return _FileMode; }
            set
            {
                _FileMode = value;
                RaisePropertyChanged("FileMode");
            }
        }

        /// <summary>
        /// The source file to move
        /// </summary>
        public string Source
        {
            get { return _Source; }
            set
            {
                _Source = value;
                RaisePropertyChanged("Source");
            }
        }

        /// <summary>
        /// Where to move the file to
        /// </summary>
        public string Destination
        {
            get { return _Destination; }
            set
            {
                _Destination = value;
                RaisePropertyChanged("Destination");
            }
        }

        /// <summary>
        /// Name of a dataset to store the fields: OldName, NewName
        /// </summary>
        public string ResultDataset
        {
            get { return _ResultDataset; }
            set
            {
                _ResultDataset = value;
                RaisePropertyChanged("ResultDataset");
            }
        }

        /// <summary>
        /// Indicates if we should include files that are in sub folders
        /// </summary>
        public bool IncludeSubFolders
        {
            get { return _IncludeSubFolders; }
            set
            {
                _IncludeSubFolders = value;
                RaisePropertyChanged("IncludeSubFolders");
            }
        }

        /// <summary>
        /// When IncludeSubFolders is set to true, indicates if the original folder structure
        /// should be kept (i.e. also used when calling Move the directories)
        /// </summary>
        public bool PreserveFolderStructure
        {
            get { return _PreserveFolderStructure; }
            set
            {
                _PreserveFolderStructure = value;
                RaisePropertyChanged("PreserveFolderStructure");
            }
        }

        /// <summary>
        /// Indicates if a file already exists, should we overwrite it
        /// </summary>
        public bool OverwriteIfExist
        {
            get { return _OverwriteIfExist; }
            set
            {
                _OverwriteIfExist = value;
                RaisePropertyChanged("OverwriteIfExist");
            }
        }

        /// <summary>
        /// Is the file we are moving newer than the file we are overwriting
        /// </summary>
        public bool OverwriteNewer
        {
            get { return _OverwriteNewer; }
            set
            {
                _OverwriteNewer = value;
                RaisePropertyChanged("OverwriteNewer");
            }
        }

        /// <summary>
        /// Only overwrite if the file does not already exist at the destination
        /// </summary>
        public bool OverwriteIfAtDestination
        {
            get { return _OverwriteIfAtDestination; }
            set
            {
                _OverwriteIfAtDestination = value;
                RaisePropertyChanged("OverwriteIfAtDestination");
            }
        }

        /// <summary>
        /// Overwrite read only files
        /// </summary>
        public bool OverwriteReadOnly
        {
            get { return _OverwriteReadOnly; }
            set
            {
                _OverwriteReadOnly = value;
                RaisePropertyChanged("OverwriteReadOnly");
            }
        }

        /// <summary>
        /// Overwrite hidden files
        /// </summary>
        public bool OverwriteHidden
        {
            get { return _OverwriteHidden; }
            set
            {
                _OverwriteHidden = value;
                RaisePropertyChanged("OverwriteHidden");
            }
        }

        /// <summary>
        /// Turn off the archived attribute after the Copy is complete
        /// </summary>
        public bool ResetArchiveFlag
        {
            get { return _ResetArchiveFlag; }
            set
            {
                _ResetArchiveFlag = value;
                RaisePropertyChanged("ResetArchiveFlag");
            }
        }

        /// <summary>
        /// If all files are not to be copied, these are the files to exclude while doing a search
        /// </summary>
        public string ExcludeMask
        {
            get { return _ExcludeMask; }
            set
            {
                _ExcludeMask = value;
                RaisePropertyChanged("ExcludeMask");
            }
        }

        /// <summary>
        /// Indicates if the exclusion mask parameter is a regular expression or a regular mask
        /// </summary>
        public bool ExcludeRegularExpression
        {
            get { return _ExcludeRegularExpression; }
            set
            {
                _ExcludeRegularExpression = value;
                RaisePropertyChanged("ExcludeRegularExpression");
            }
        }

        /// <summary>
        /// Only if the File/Folder is newer than
        /// </summary>
        public bool HasIfNewerThan
        {
            get { return _HasIfNewerThan; }
            set
            {
                _HasIfNewerThan = value;
                RaisePropertyChanged("HasIfNewerThan");
            }
        }
        public DateTimeBinder IfNewerThan { get; private set; }


        /// <summary>
        /// Only if the File/Folder is older than
        /// </summary>
        public bool HasIfOlderThan
        {
            get { return _HasIfOlderThan; }
            set
            {
                _HasIfOlderThan = value;
                RaisePropertyChanged("HasIfOlderThan");
            }
        }
        public DateTimeBinder IfOlderThan { get; private set; }

        /// <summary>
        /// Filter File/Folder based on Attributes
        /// </summary>
        public FileAttributesBinder AttributesBinder { get; private set; }
        #endregion
        #region Wrapped Properties
        /// <summary>
        /// The source file to move
        /// </summary>
        public string RSource
        {
            get
            {
                if (String.IsNullOrWhiteSpace(Source))
                    throw new MissingRequiredParameterException(PSource);
                return Source;
            }
        }

        /// <summary>
        /// Where to move the file to
        /// </summary>
        public string RDestination
        {
            get
            {
                if (String.IsNullOrWhiteSpace(Destination))
                    throw new MissingRequiredParameterException(PDestination);
                return Destination;
            }
        }
        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            FileMode = p.GetEnum(PFileMode, FileModeOperation.File);
            Source = p.GetString(PSource);
            Destination = p.GetString(PDestination);
            ResultDataset = p.GetString(PResultDataset);
            if (FileMode == FileModeOperation.File)
            {
                IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
                if (IncludeSubFolders)
                {
                    PreserveFolderStructure = p.GetBoolean(PPreserveFolderStructure);
                }
                ResetArchiveFlag = p.GetBoolean(PResetArchiveFlag);
                OverwriteIfExist = p.GetBoolean(POverwriteIfExist);
                if (OverwriteIfExist)
                {
                    OverwriteNewer = p.GetBoolean(POverwriteNewer);
                    OverwriteIfAtDestination = p.GetBoolean(POverwriteIfAtDestination);
                    OverwriteReadOnly = p.GetBoolean(POverwriteReadOnly);
                    OverwriteHidden = p.GetBoolean(POverwriteHidden);
                }
                ExcludeMask = p.GetString(PExcludeMask);
                if (!String.IsNullOrEmpty(ExcludeMask))
                    ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);
                if (p.Has(PIfNewerThan))
                    HasIfNewerThan = true;
                if (p.Has(PIfOlderThan))
                    HasIfOlderThan = true;
                AttributesBinder.AttributeFilter = p.GetString(PAttributeFilter);
            }
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            if (FileMode != FileModeOperation.File)
                p.Set(PFileMode, FileMode);
            p.Set(PSource, Source);
            p.Set(PDestination, Destination);
            if (!String.IsNullOrWhiteSpace(ResultDataset))
                p.Set(PResultDataset, ResultDataset);
            if (FileMode == FileModeOperation.File)
            {
                if (IncludeSubFolders)
                {
                    p.Set(PIncludeSubFolders, IncludeSubFolders);
                    p.Set(PPreserveFolderStructure, PreserveFolderStructure);
                }
                p.Set(PResetArchiveFlag, ResetArchiveFlag);
                if (OverwriteIfExist)
                {
                    p.Set(POverwriteIfExist, OverwriteIfExist);
                    p.Set(POverwriteNewer, OverwriteNewer);
                    p.Set(POverwriteIfAtDestination, OverwriteIfAtDestination);
                    p.Set(POverwriteReadOnly, OverwriteReadOnly);
                    p.Set(POverwriteHidden, OverwriteHidden);
                }
                if (!String.IsNullOrEmpty(ExcludeMask))
                {
                    p.Set(PExcludeMask, ExcludeMask);
                    p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
                }
                if (HasIfNewerThan)
                {
                    p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);                    
                }
                if (HasIfOlderThan)
                {
                    p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);
                }
                if (!String.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter))
                    p.Set(PAttributeFilter, AttributesBinder.AttributeFilter);
            }
        }
        #endregion
    }
}

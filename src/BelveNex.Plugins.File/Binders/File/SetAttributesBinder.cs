using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.Utilities;
using System;
using System.Text;

namespace BelveNex.Plugins.File.Binders.File
{
    public class SetAttributesBinder : GenericBinder
    {
        #region Constants
        private const string PFileMode = "MODE";
        private const string PSource = "SOURCE";
        private const string PResultDataset = "RESULTDATASET";
        private const string PFolderOnly = "FOLDERONLY";
        private const string PAttributes = "ATTRIBUTES";
        private const string PIncludeSubFolders = "SUBFOLDERS";
        private const string PExcludeMask = "EXCLUDE";
        private const string PExcludeRegularExpression = "RE";
        private const string PIfNewerThan = "ISNEWERTHAN";
        private const string PIfOlderThan = "ISOLDERTHAN";
        private const string PAttributeFilter = "ATTRFILTER";
        #endregion

        #region Data
        private FileModeOperation _FileMode;
        private string _Source;
        private SetAttrTypes _ReadOnly;
        private SetAttrTypes _Hidden;
        private SetAttrTypes _Archive;
        private SetAttrTypes _System;
        private FolderApplyType _ApplyType;
        private string _ResultDataset;
        private string _AttributeFilter;
        private bool _IncludeSubFolders;
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;
        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;
        #endregion

        #region Constructors
        public SetAttributesBinder()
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
        /// The source file or folder whose attributes are set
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
        /// Should the read-only attribute be turned on or off?
        /// </summary>
        public SetAttrTypes ReadOnly
        {
            get { return _ReadOnly; }
            set
            {
                _ReadOnly = value;
                RaisePropertyChanged("ReadOnly");
            }
        }

        /// <summary>
        /// Should the hidden attribute be turned on or off?
        /// </summary>
        public SetAttrTypes Hidden
        {
            get { return _Hidden; }
            set
            {
                _Hidden = value;
                RaisePropertyChanged("Hidden");
            }
        }

        /// <summary>
        /// Should the archive attribute be turned on or off?
        /// </summary>
        public SetAttrTypes Archive
        {
            get { return _Archive; }
            set
            {
                _Archive = value;
                RaisePropertyChanged("Archive");
            }
        }

        /// <summary>
        /// Should the system attribute be turned on or off?
        /// </summary>
        public SetAttrTypes System
        {
            get { return _System; }
            set
            {
                _System = value;
                RaisePropertyChanged("System");
            }
        }

        /// <summary>
        /// When Source is a folder, should we only apply the attributes to the folder itself or recursively to it's child folders as well?
        /// </summary>
        public FolderApplyType ApplyType
        {
            get { return _ApplyType; }
            set
            {
                _ApplyType = value;
                RaisePropertyChanged("ApplyType");
            }
        }

        /// <summary>
        /// Name of a dataset to store a list of files the attributes where modified on; 
        /// these files are matched with the filename, path, size, and datemodified.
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
        /// Attributes filter (For Example: '+h'/'-r')
        /// This is an alternate way to set/clear attributes than the direct set methods.
        /// Filter values are case insensitive.
        ///
        /// A '+' sign before the attribute turns the attribute on.
        ///
        /// A '-' sign before the attribute turns the attribute off.
        ///
        /// Any mixture of '+' and '-' attributes are allowed.
        ///
        /// Specifying the 'R'eadOnly, 'A'rchive, 'S'ystem and 'H'idden
        /// attributes are supported.
        /// </summary>
        public string AttributeFilter
        {
            get
            {
                _AttributeFilter = GetAttributeFilter();
                return _AttributeFilter;
            }
            set
            {
                _AttributeFilter = value;
                SetAttributeFilter(_AttributeFilter);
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
        /// If all files are not to be modified, these are the files to exclude while doing a search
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
        /// The source file or folder whose attributes are set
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
        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            FileMode = p.GetEnum(PFileMode, FileModeOperation.File);
            Source = p.GetString(PSource);
            ResultDataset = p.GetString(PResultDataset);
            bool bFolderOnly = p.GetBoolean(PFolderOnly);
            if (bFolderOnly)
                ApplyType = FolderApplyType.FolderOnly;
            else
                ApplyType = FolderApplyType.Recursive;
            AttributeFilter = p.GetString(PAttributes);
            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
            ExcludeMask = p.GetString(PExcludeMask);
            if (!String.IsNullOrEmpty(ExcludeMask))
                ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);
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

            if (FileMode != FileModeOperation.File)
            {
                p.Set(PFileMode, FileMode);

                if (ApplyType == FolderApplyType.FolderOnly)
                {
                    p.Set(PFolderOnly, true);
                }
            }

            p.Set(PSource, Source);
            p.Set(PAttributes, AttributeFilter);

            if (!String.IsNullOrWhiteSpace(ResultDataset))
                p.Set(PResultDataset, ResultDataset);
            
            p.Set(PIncludeSubFolders, IncludeSubFolders);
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

        /// <summary>
        /// Parses the attributes string for a valid filter string
        /// </summary>
        /// <param name="attributes">The string with the filter values</param>
        private void SetAttributeFilter(string attributes)
        {
            //Convert to Lower case so we don't have to case insensitive all case statements
            attributes = attributes.ToLower();
            
            //Default
            int attrReadOnly = 0;
            int attrArchive = 0;
            int attrSystem = 0;
            int attrHidden = 0;
            int attrDirectory = 0;
            int attrEncrypted = 0;

            int state = 0;
            //Progress through all characters in the string
            for (int i = 0; i <= attributes.Length - 1; i++)
            {
                //Get current character
                char chr = attributes[i];

                //Transition states based on current state and character
                switch (state)
                {
                    case 0:
                        switch (chr)
                        {
                            case '+':
                                state = 1;
                                break;
                            case '-':
                                state = 2;
                                break;
                        }
                        break;
                    case 1:
                        switch (chr)
                        {
                            case 'r':
                                attrReadOnly = 1;
                                break;
                            case 'a':
                                attrArchive = 1;
                                break;
                            case 's':
                                attrSystem = 1;
                                break;
                            case 'h':
                                attrHidden = 1;
                                break;
                            case 'c':
                                attrDirectory = 1;
                                break;
                            case 'e':
                                attrEncrypted = 1;
                                break;
                            case 'b':
                                break;
                            case 'd':
                                break;
                        }
                        state = 0;
                        break;
                    case 2:
                        switch (chr)
                        {
                            case 'r':
                                attrReadOnly = 2;
                                break;
                            case 'a':
                                attrArchive = 2;
                                break;
                            case 's':
                                attrSystem = 2;
                                break;
                            case 'h':
                                attrHidden = 2;
                                break;
                            case 'c':
                                attrDirectory = 2;
                                break;
                            case 'e':
                                attrEncrypted = 2;
                                break;
                            case 'b':
                                break;
                            case 'd':
                                break;
                        }
                        state = 0;
                        break;
                }
            }

            switch (attrReadOnly)
            {
                case 1:
                    ReadOnly = SetAttrTypes.TurnOn;
                    break;
                case 2:
                    ReadOnly = SetAttrTypes.TurnOff;
                    break;
                default:
                    ReadOnly = SetAttrTypes.DoNotModify;
                    break;
            }
            switch (attrArchive)
            {
                case 1:
                    Archive = SetAttrTypes.TurnOn;
                    break;
                case 2:
                    Archive = SetAttrTypes.TurnOff;
                    break;
                default:
                    Archive = SetAttrTypes.DoNotModify;
                    break;
            }
            switch (attrSystem)
            {
                case 1:
                    System = SetAttrTypes.TurnOn;
                    break;
                case 2:
                    System = SetAttrTypes.TurnOff;
                    break;
                default:
                    System = SetAttrTypes.DoNotModify;
                    break;
            }
            switch (attrHidden)
            {
                case 1:
                    Hidden = SetAttrTypes.TurnOn;
                    break;
                case 2:
                    Hidden = SetAttrTypes.TurnOff;
                    break;
                default:
                    Hidden = SetAttrTypes.DoNotModify;
                    break;
            }
        }

        private string GetAttributeFilter()
        {
            StringBuilder sb = new StringBuilder();

            if (ReadOnly == SetAttrTypes.TurnOn)
                sb.Append("+r");
            else if (ReadOnly == SetAttrTypes.TurnOff)
                sb.Append("-r");

            if (System == SetAttrTypes.TurnOn)
                sb.Append("+s");
            else if (System == SetAttrTypes.TurnOff)
                sb.Append("-s");

            if (Archive == SetAttrTypes.TurnOn)
                sb.Append("+a");
            else if (Archive == SetAttrTypes.TurnOff)
                sb.Append("-a");

            if (Hidden == SetAttrTypes.TurnOn)
                sb.Append("+h");
            else if (Hidden == SetAttrTypes.TurnOff)
                sb.Append("-h");

            return sb.ToString();
        }
        #endregion
    }
}

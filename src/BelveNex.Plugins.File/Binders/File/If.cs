/*
 * Holds the settings of two condition steps, one testing for a folder and one for a file, as
 * bindable properties, and moves them to and from an AmlParam parameter set. Each setter stores
 * its value and then raises a change notification under the property's name, so a bound editor
 * sees every update. Load fills the properties from the keys named by the constants, and Save
 * writes them back. Both call the base class first. Save leaves out keys whose value equals the
 * default Load falls back to, so a saved and reloaded step returns with the same values. The two
 * date bounds and the attribute filter live in child binders that each constructor creates once.
 */
using BelveNex.Common;
using BelveNex.Plugins;
using BelveNex.Plugins.Utilities;
using BelveNex.Plugins.File.Actions;
using BelveNex.Common.PluginFramework.Aml;
using BelveNex.Common.PluginFramework.UI.Converters;

namespace BelveNex.Plugins.File.Binders.File
{
    /// <summary>
    /// Settings for the folder-existence test. Folder is the one value that RFolder treats as
    /// required.
    /// </summary>
    public class IfFolderExistsBinder : GenericBinder
    {
        /// <summary>
        /// Parameter keys in the stored step. PMode and PAction both hold the FolderExistMode, and
        /// PAction takes precedence in Load.
        /// </summary>
        const string PMode = "MODE";
        const string PAction = "ACTION";
        /// <summary>
        /// This key is public, unlike the others, so code outside this class can refer to the
        /// folder key.
        /// </summary>
        public const string PFolder = "FOLDER";
        const string PIncludeSubFolders = "SUBFOLDERS";
        const string PMatchCase = "MATCHCASE";
        const string PExcludeMask = "EXCLUDE";
        const string PExcludeRegularExpression = "RE";

        /// <summary>
        /// Keys for the optional date bounds. The presence of either key in Load is what turns the
        /// matching Has flag on.
        /// </summary>
        const string PIfNewerThan = "ISNEWERTHAN";
        const string PIfOlderThan = "ISOLDERTHAN";

        const string PAttributeFilter = "ATTRFILTER";

   

        private string _Folder;
        private FolderExistMode _Mode;
        private bool _IncludeSubFolders;
        private bool _MatchCase;
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;

        /// <summary>
        /// These flags decide whether Save writes the matching date expression. The expression
        /// itself stays in its DateTimeBinder either way.
        /// </summary>
        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;

        public IfFolderExistsBinder()
            : base()
        {
            // The child binders are created here and never replaced, because their setters are
            // private. Load and Save change only their contents, so anything bound to them keeps
            // the same instance.
            AttributesBinder = new FileAttributesBinder();
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
        }


        public string Folder
        {
            get { return _Folder; }
            set
            {
                _Folder = value;
                this.RaisePropertyChanged("Folder");
            }
        }

        public FolderExistMode Mode
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                this.RaisePropertyChanged("Mode");
            }
        }

        public bool IncludeSubFolders
        {
            get { return _IncludeSubFolders; }
            set
            {
                _IncludeSubFolders = value;
                this.RaisePropertyChanged("IncludeSubFolders");
            }
        }

        public bool MatchCase
        {
            get { return _MatchCase; }
            set
            {
                _MatchCase = value;
                this.RaisePropertyChanged("MatchCase");
            }
        }

        public string ExcludeMask
        {
            get { return _ExcludeMask; }
            set
            {
                _ExcludeMask = value;
                this.RaisePropertyChanged("ExcludeMask");
            }
        }

        public bool ExcludeRegularExpression
        {
            get { return _ExcludeRegularExpression; }
            set
            {
                _ExcludeRegularExpression = value;
                this.RaisePropertyChanged("ExcludeRegularExpression");
            }
        }

        public bool HasIfNewerThan
        {
            get { return _HasIfNewerThan; }
            set
            {
                _HasIfNewerThan = value;
                this.RaisePropertyChanged("HasIfNewerThan");
            }
        }

        public DateTimeBinder IfNewerThan
        {
            get;
            private set;
        }

        public bool HasIfOlderThan
        {
            get { return _HasIfOlderThan; }
            set
            {
                _HasIfOlderThan = value;
                this.RaisePropertyChanged("HasIfOlderThan");
            }
        }

        public DateTimeBinder IfOlderThan
        {
            get;
            private set;
        }

        public FileAttributesBinder AttributesBinder
        {
            get;
            private set;
        }

        /// <summary>
        /// Accessor for code that needs a usable folder. It throws
        /// MissingRequiredParameterException naming the FOLDER key when Folder is null, empty or
        /// whitespace. The Folder property itself accepts any value, so editing it never throws.
        /// </summary>
        public string RFolder
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Folder)) throw new MissingRequiredParameterException(PFolder);
                return Folder;
            }
        }

        #region IBinder Members

        public override void Load(AmlParam p, IContext context)
        {
            // The base class loads its own keys first, and the rest of Load touches only this
            // class's keys.
            base.Load(p, context);
            Folder = p.GetString(PFolder);
            // MODE falls back to Exist when missing. If an ACTION key is present, it replaces
            // whatever MODE gave, so a step holding both keys ends up with the ACTION value.
            Mode = p.GetEnum<FolderExistMode>(PMode, FolderExistMode.Exist);
            if (p.Has(PAction)) //hack for this plugin has the mode vs action bug"
            {
                Mode = p.GetEnum<FolderExistMode>(PAction, FolderExistMode.Exist);
            }
           
            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
            MatchCase = p.GetBoolean(PMatchCase);
            ExcludeMask = p.GetString(PExcludeMask);
            // The regular-expression flag is read only when an exclude mask exists. With no mask,
            // the flag keeps its current value.
            if (!string.IsNullOrEmpty(ExcludeMask)) ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);

            // The presence of the key switches the flag on. The expression is assigned whether or
            // not the key exists.
            if (p.Has(PIfNewerThan)) HasIfNewerThan = true;
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);
            if (p.Has(PIfOlderThan)) HasIfOlderThan = true;
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);


            // The filter string is handed to the child binder every time, whatever GetString
            // returns.
            AttributesBinder.AttributeFilter = p.GetString(PAttributeFilter);
        }


        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PFolder, Folder);
            // Only NotExist is written. A Mode of Exist is left out and comes back as Exist
            // through the default in Load.
            if (Mode == FolderExistMode.NotExist) p.Set(PMode, Mode);
            p.Set(PIncludeSubFolders, IncludeSubFolders);
            p.Set(PMatchCase, MatchCase);
            // The mask and the regular-expression flag are written together, and only when a mask
            // exists. This matches the condition Load uses before reading the flag.
            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }

            ////Date & Time Boundaries
            if (HasIfNewerThan)
            {
                // A date expression is written only when its Has flag is set. Text left in a
                // disabled bound is therefore not saved, and on reload that flag stays off.
                p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);
            }

            if (HasIfOlderThan)
            {
                p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);
            }

            // An empty or whitespace attribute filter is left out of the saved step.
            if (!string.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter))
                p.Set(PAttributeFilter, AttributesBinder.AttributeFilter);
        }
        #endregion
    }

    /// <summary>
    /// Settings for the file-existence test. It adds a result dataset name, which Save keeps only
    /// when Mode is not NotExist.
    /// </summary>
    public class IfFileExistsBinder : GenericBinder
    {
        const string PMode = "MODE";
        const string PAction = "ACTION";
        const string PFile = "FILE";
        const string PResultDataset = "RESULTDATASET";
        const string PIncludeSubFolders = "SUBFOLDERS";
        const string PMatchCase = "MATCHCASE";
        const string PExcludeMask = "EXCLUDE";
        const string PExcludeRegularExpression = "RE";

        const string PIfNewerThan = "ISNEWERTHAN";
        const string PIfOlderThan = "ISOLDERTHAN";

        const string PAttributeFilter = "ATTRFILTER";


        private FileExistMode _Mode;
        private string _File;
        private string _ResultDataset;
        private bool _IncludeSubFolders;
        private bool _MatchCase;
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;

        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;

        public IfFileExistsBinder() : base()
        {
            AttributesBinder = new FileAttributesBinder();
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
        }

        public FileExistMode Mode
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                this.RaisePropertyChanged("Mode");
            }
        }

        public string File
        {
            get { return _File; }
            set
            {
                _File = value;
                this.RaisePropertyChanged("File");
            }
        }

        public string ResultDataset
        {
            get { return _ResultDataset; }
            set
            {
                _ResultDataset = value;
                this.RaisePropertyChanged("ResultDataset");
            }
        }

        public bool IncludeSubFolders
        {
            get { return _IncludeSubFolders; }
            set
            {
                _IncludeSubFolders = value;
                this.RaisePropertyChanged("IncludeSubFolders");
            }
        }

        public bool MatchCase
        {
            get { return _MatchCase; }
            set
            {
                _MatchCase = value;
                this.RaisePropertyChanged("MatchCase");
            }
        }

        public string ExcludeMask
        {
            get { return _ExcludeMask; }
            set
            {
                _ExcludeMask = value;
                this.RaisePropertyChanged("ExcludeMask");
            }
        }

        public bool ExcludeRegularExpression
        {
            get { return _ExcludeRegularExpression; }
            set
            {
                _ExcludeRegularExpression = value;
                this.RaisePropertyChanged("ExcludeRegularExpression");
            }
        }

        public bool HasIfNewerThan
        {
            get { return _HasIfNewerThan; }
            set
            {
                _HasIfNewerThan = value;
                this.RaisePropertyChanged("HasIfNewerThan");
            }
        }

        public DateTimeBinder IfNewerThan
        {
            get;
            private set;
        }

        public bool HasIfOlderThan
        {
            get { return _HasIfOlderThan; }
            set
            {
                _HasIfOlderThan = value;
                this.RaisePropertyChanged("HasIfOlderThan");
            }
        }

        public DateTimeBinder IfOlderThan
        {
            get;
            private set;
        }

        public FileAttributesBinder AttributesBinder
        {
            get;
            private set;
        }

        /// <summary>
        /// Same required-value check as RFolder, naming the FILE key when File is null, empty or
        /// whitespace.
        /// </summary>
        public string RFile
        {
            get
            {
                if(string.IsNullOrWhiteSpace(this.File)) throw new MissingRequiredParameterException(PFile);
                return this.File;
            }
        }

        #region IBinder Members

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            this.File = p.GetString(PFile);
            // Same MODE-then-ACTION precedence as the folder binder, with Exist as the fallback.
            Mode = p.GetEnum<FileExistMode>(PMode, FileExistMode.Exist);
            if (p.Has(PAction)) //hack for this plugin has the mode vs action bug"
            {
                Mode = p.GetEnum<FileExistMode>(PAction, FileExistMode.Exist);
            }
            // ResultDataset is read whatever the Mode is, even though Save may drop it.
            ResultDataset = p.GetString(PResultDataset);
            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
            MatchCase = p.GetBoolean(PMatchCase);
            ExcludeMask = p.GetString(PExcludeMask);
            if (!string.IsNullOrEmpty(ExcludeMask)) ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);

            if (p.Has(PIfNewerThan)) HasIfNewerThan = true;
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);
            if (p.Has(PIfOlderThan)) HasIfOlderThan = true;
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);


            AttributesBinder.AttributeFilter = p.GetString(PAttributeFilter);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PFile, this.File);
            // Mode is written for any value other than Exist, the default Load uses.
            if (Mode != FileExistMode.Exist) p.Set(PMode, Mode);
            // A dataset name is saved only when Mode is not NotExist and the name is non-empty.
            // For example, Mode NotExist with a dataset name set writes no RESULTDATASET key, so
            // the name does not survive a save and reload.
            if (Mode != FileExistMode.NotExist)
            {
                if (!string.IsNullOrEmpty(ResultDataset)) p.Set(PResultDataset, ResultDataset);
            }
            p.Set(PIncludeSubFolders, IncludeSubFolders);
            p.Set(PMatchCase, MatchCase);
            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }

            ////Date & Time Boundaries
            if (HasIfNewerThan)
            {
                p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);
            }

            if (HasIfOlderThan)
            {
                p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);
            }

            // As in the folder binder, a blank attribute filter is not written.
            if (!string.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter))
                p.Set(PAttributeFilter, AttributesBinder.AttributeFilter);
        }
        #endregion
    }
}

/*
 * Holds the settings of two loop steps, one over the entries of a folder and one over the pieces
 * of a file's text, and moves them to and from an AmlParam parameter set. Each property setter
 * stores the value and raises a change notification under the property name. Load reads its keys
 * after base.Load and maps the FOLDERS and FILES booleans onto Mode. Save writes back after
 * base.Save and skips values equal to Load's defaults, so they return unchanged on reload. The
 * folder loop applies the same exclude, date-bound and attribute rules as the existence tests.
 */
using System;
using System.IO;
using System.Data;
using Microsoft.CSharp;
using System.Windows;
using System.CodeDom.Compiler;

using BelveNex.Common;
using BelveNex.Plugins;
using BelveNex.Plugins.Utilities;
using BelveNex.Plugins.File.Actions;
using BelveNex.Common.PluginFramework;
using BelveNex.Common.PluginFramework.Aml;
using BelveNex.Common.PluginFramework.UI.Controls;
using BelveNex.Common.PluginFramework.UI.Converters;

namespace BelveNex.Plugins.File.Binders.File
{
    /// <summary>
    /// Settings for looping over a folder: which of File, Folder or Both the Mode selects, where
    /// results go, sort order, and the shared exclude, date and attribute filters.
    /// </summary>
    public class LoopFilesBinder : GenericBinder
    {
        const string PMode = "MODE";
        const string PFolder = "FOLDER";
        const string PResultDataset = "RESULTDATASET";
        const string PResultVariable = "RESULTVARIABLE";

        /// <summary>
        /// FOLDERS and FILES are boolean keys that Load folds into Mode when either is present.
        /// Save never writes them; it writes only MODE.
        /// </summary>
        public const string PFolders = "FOLDERS";
        public const string PFiles = "FILES";

        /// <summary>
        /// Sort keys. SORTON is saved only when SORT is something other than None.
        /// </summary>
        public const string PSort = "SORT";
        public const string PSortOn = "SORTON";

        public const string POnlyFileName = "ONLYFILENAME";

        const string PIncludeSubFolders = "SUBFOLDERS";
        const string PMatchCase = "MATCHCASE";
        const string PExcludeMask = "EXCLUDE";
        const string PExcludeRegularExpression = "RE";

        const string PIfNewerThan = "ISNEWERTHAN";
        const string PIfOlderThan = "ISOLDERTHAN";

        const string PAttributeFilter = "ATTRFILTER";


        private string _Folder;
        private string _ResultVariable;
        private Mode _Mode;
        private string _ResultDataset;
        private LoopSort _Sorting;
        private SortOn _SortOn;

        private bool _OnlyFileName;
        private bool _IncludeSubFolders;
        private bool _MatchCase;
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;

        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;

        public LoopFilesBinder()
            : base()
        {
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

        public string ResultVariable
        {
            get { return _ResultVariable; }
            set
            {
                _ResultVariable = value;
                this.RaisePropertyChanged("ResultVariable");
            }
        }

        public Mode Mode
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                this.RaisePropertyChanged("Mode");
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

        public LoopSort Sorting
        {
            get { return _Sorting; }
            set
            {
                _Sorting = value;
                this.RaisePropertyChanged("Sorting");
            }
        }

        public SortOn SortOn
        {
            get { return _SortOn; }
            set
            {
                _SortOn = value;
                this.RaisePropertyChanged("SortOn");
            }
        }

        public bool OnlyFileName
        {
            get { return _OnlyFileName; }
            set
            {
                _OnlyFileName = value;
                this.RaisePropertyChanged("OnlyFileName");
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
        /// Throws MissingRequiredParameterException naming FOLDER when Folder is null, empty or
        /// whitespace. Folder itself accepts any value.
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
            base.Load(p, context);
            Folder = p.GetString(PFolder);
            ResultVariable = p.GetString(PResultVariable);
            // MODE gives the starting value, or File when absent. The FOLDERS/FILES pair below can
            // override it.
            Mode = p.GetEnum<Mode>(PMode, Mode.File);
            // When either key exists, the pair decides Mode. FOLDERS true with FILES absent gives
            // Both, since FILES defaults to true. FOLDERS true with FILES false gives Folder.
            // FOLDERS false leaves the value MODE gave.
            if (p.Has(PFolders) || p.Has(PFiles))
            {
                var folders = p.GetBoolean(PFolders);
                var files = p.GetBoolean(PFiles, true);

                if (folders && files) Mode = Mode.Both;
                else if (folders) Mode = Mode.Folder;
            }
            ResultDataset = p.GetString(PResultDataset);
            // Sorting defaults to None and SortOn to FileName, the same values Save leaves out.
            Sorting = p.GetEnum<LoopSort>(PSort, LoopSort.None);
            SortOn = p.GetEnum<SortOn>(PSortOn, SortOn.FileName);

            OnlyFileName = p.GetBoolean(POnlyFileName);
            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
            MatchCase = p.GetBoolean(PMatchCase);
            ExcludeMask = p.GetString(PExcludeMask);
            // As in the existence tests, the regular-expression flag is read only alongside a
            // non-empty mask.
            if (!string.IsNullOrEmpty(ExcludeMask)) ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);

            // The presence of a date key turns its flag on. The expression is assigned either way.
            if (p.Has(PIfNewerThan)) HasIfNewerThan = true;
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);
            if (p.Has(PIfOlderThan)) HasIfOlderThan = true;
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);


            AttributesBinder.AttributeFilter = p.GetString(PAttributeFilter);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PFolder, Folder);
            // Optional names are written only when non-empty. Mode is written only when it differs
            // from the File default.
            if (!string.IsNullOrEmpty(ResultVariable)) p.Set(PResultVariable, ResultVariable);
            if (Mode != Mode.File) p.Set(PMode, Mode);
            if (!string.IsNullOrEmpty(ResultDataset)) p.Set(PResultDataset, ResultDataset);
            // OnlyFileName is written every time, true or false.
            p.Set(POnlyFileName, OnlyFileName);
            // With Sorting None, neither key is written, so a SortOn chosen without a sort reloads
            // as FileName. A sort with SortOn FileName writes only SORT.
            if (Sorting != LoopSort.None)
            {
                p.Set(PSort, Sorting);
                if (SortOn != SortOn.FileName) p.Set(PSortOn, SortOn);
            }
            p.Set(PIncludeSubFolders, IncludeSubFolders);
            p.Set(PMatchCase, MatchCase);
            // The mask and its flag are saved as a pair, and only when a mask exists.
            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }
            
            ////Date & Time Boundaries
            if (HasIfNewerThan)
            {
                // Each date bound is saved only when its Has flag is on.
                p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);
            }

            if (HasIfOlderThan)
            {
                p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);
            }

            // A blank attribute filter is left out.
            if (!string.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter)) 
                p.Set(PAttributeFilter, AttributesBinder.AttributeFilter);
        }
        #endregion
    }

    /// <summary>
    /// Settings for looping over the contents of one file, split by a delimiter that is either a
    /// Delimiters value or custom text.
    /// </summary>
    public class LoopFileContentBinder : GenericBinder
    {
        private string _ResultVariable;
        private string _File;
        private FileEncodingType _Encoding;
        private Delimiters _Delimiter;
        private string _CustomDelimiter;

        public string ResultVariable
        {
            get { return _ResultVariable; }
            set
            {
                _ResultVariable = value;
                this.RaisePropertyChanged("ResultVariable");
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

        public FileEncodingType Encoding
        {
            get { return _Encoding; }
            set
            {
                _Encoding = value;
                this.RaisePropertyChanged("Encoding");
            }
        }

        public Delimiters Delimiter
        {
            get { return _Delimiter; }
            set
            {
                _Delimiter = value;
                this.RaisePropertyChanged("Delimiter");
            }
        }

        public string CustomDelimiter
        {
            get { return _CustomDelimiter; }
            set
            {
                _CustomDelimiter = value;
                this.RaisePropertyChanged("CustomDelimiter");
            }
        }

        #region IBinder Members

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // Encoding defaults to ANSI and Delimiter to NewLine. Save skips exactly these
            // defaults.
            Encoding = p.GetEnum<FileEncodingType>("ENCODING", FileEncodingType.ANSI);
            Delimiter = p.GetEnum<Delimiters>("DELIMITER", Delimiters.NewLine);
            // The same DELIMITER key is also read as raw text so that custom delimiter text can be
            // recovered.
            string dl = p.GetString("DELIMITER");
            if (!string.IsNullOrEmpty(dl))
            {
                // A Comma result is kept only when the raw text is the word comma, in any letter
                // case. Any other text that yields Comma becomes Custom, with that text as
                // CustomDelimiter.
                if (Delimiter == Delimiters.Comma && dl.Equals("comma", StringComparison.InvariantCultureIgnoreCase) == false)
                {
                    Delimiter = Delimiters.Custom;
                    CustomDelimiter = dl;
                }
            }
            // FILE and RESULTVARIABLE are read after the delimiter, with no required-value check
            // here.
            File = p.GetString("FILE");
            ResultVariable = p.GetString("RESULTVARIABLE");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // File and result variable are written every time, whatever their value.
            p.Set("FILE", File);
            p.Set("RESULTVARIABLE", ResultVariable);

            if (Encoding != FileEncodingType.ANSI) p.Set("ENCODING", Encoding);
            // Enum delimiters other than the NewLine default are written as the enum value. Custom
            // instead writes its raw text under the same DELIMITER key, which Load also reads back
            // as raw text.
            if (Delimiter != Delimiters.NewLine && Delimiter != Delimiters.Custom) p.Set("DELIMITER", Delimiter);
            if (Delimiter == Delimiters.Custom)
            {
                p.Set("DELIMITER", CustomDelimiter);
            }    
        }
        #endregion

    }
}

/*
 * Holds the settings of a delete step and moves them between an AmlParam parameter set and
 * properties whose setters raise change notifications. Load copies each keyed parameter into a
 * property. Save writes the properties back under the same keys, and some keys only when they
 * differ from what Load assumes for a missing key. The date and attribute filters live in
 * sub-binders built once in the constructor, and RSource is the checked accessor for the required
 * source.
 */
using BelveNex.Core.Exceptions;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.Utilities;
using Binder = BelveNex.Plugins.File.GenericBinder;

namespace BelveNex.Plugins.File.Binders.File
{
    public class DeleteBinder : Binder
    {
        /// <summary>
        /// Load and Save use these same key strings, so changing one means Load no longer finds
        /// what Save wrote under the old key.
        /// </summary>
        private const string PFileMode = "MODE";
        private const string PSource = "SOURCE";
        private const string PRecycle = "TORECYCLE";
        private const string PResultDataset = "RESULTDATASET";
        private const string PIncludeSubFolders = "SUBFOLDERS";
        private const string PExcludeMask = "EXCLUDE";
        private const string PExcludeRegularExpression = "RE";
        private const string PIfNewerThan = "ISNEWERTHAN";
        private const string PIfOlderThan = "ISOLDERTHAN";
        private const string PAttributeFilter = "ATTRFILTER";

        private FileModeOperation _FileMode;
        private string _Source;
        private bool _Recycle;
        private string _ResultDataset;
        private bool _IncludeSubFolders;
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;
        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;

        /// <summary>
        /// The three sub-binders are created here and exposed with private setters, so Load and
        /// Save only change their expression or filter text and never replace the instances.
        /// </summary>
        public DeleteBinder()
        {
            AttributesBinder = new FileAttributesBinder();
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
        }

        #region Properties

        public FileModeOperation FileMode
        {
            get { return _FileMode; }
            set
            {
                _FileMode = value;
                RaisePropertyChanged("FileMode");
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

        public bool Recycle
        {
            get { return _Recycle; }
            set
            {
                _Recycle = value;
                RaisePropertyChanged("Recycle");
            }
        }

        public string ResultDataset
        {
            get { return _ResultDataset; }
            set
            {
                _ResultDataset = value;
                RaisePropertyChanged("ResultDataset");
            }
        }

        public bool IncludeSubFolders
        {
            get { return _IncludeSubFolders; }
            set
            {
                _IncludeSubFolders = value;
                RaisePropertyChanged("IncludeSubFolders");
            }
        }

        public string ExcludeMask
        {
            get { return _ExcludeMask; }
            set
            {
                _ExcludeMask = value;
                RaisePropertyChanged("ExcludeMask");
            }
        }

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
        /// Gates the newer-than filter: Save writes IfNewerThan's expression only while this is
        /// true, and Load sets it from the key's presence rather than from its value.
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

        public FileAttributesBinder AttributesBinder { get; private set; }

        /// <summary>
        /// A null, empty or whitespace Source throws MissingRequiredParameterException naming the
        /// SOURCE key; for example "  " throws, while "C:\temp\*.log" is returned unchanged.
        /// </summary>
        public string RSource
        {
            get
            {
                if (string.IsNullOrWhiteSpace(Source))
                    throw new MissingRequiredParameterException(PSource);
                return Source;
            }
        }

        #endregion

        #region Save/Load

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // A missing MODE key yields FileModeOperation.File, which is the value Save leaves
            // unwritten.
            FileMode = p.GetEnum(PFileMode, FileModeOperation.File);
            Source = p.GetString(PSource);
            Recycle = p.GetBoolean(PRecycle);
            ResultDataset = p.GetString(PResultDataset);
            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
            ExcludeMask = p.GetString(PExcludeMask);
            // The regular-expression flag is read only alongside a non-empty mask, mirroring Save,
            // which writes RE only together with EXCLUDE.
            if (!string.IsNullOrEmpty(ExcludeMask))
                ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);
            // The presence of ISNEWERTHAN, not its text, turns the flag on. When the key is absent
            // the flag keeps its current value, while the expression on the next line is assigned
            // whatever GetString returns in either case.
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
                p.Set(PFileMode, FileMode);
            // SOURCE, TORECYCLE and SUBFOLDERS are written unconditionally, so an empty source is
            // saved as it is; only RSource rejects it.
            p.Set(PSource, Source);

            p.Set(PRecycle, Recycle);
            // A whitespace-only dataset name counts as no dataset and is not written.
            if (!string.IsNullOrWhiteSpace(ResultDataset))
                p.Set(PResultDataset, ResultDataset);
            p.Set(PIncludeSubFolders, IncludeSubFolders);
            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }
            // Expressions are written only behind their Has flags, so an expression left in a
            // sub-binder while its flag is false is dropped on save.
            if (HasIfNewerThan)
            {
                p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);
            }
            if (HasIfOlderThan)
            {
                p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);
            }
            if (!string.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter))
                p.Set(PAttributeFilter, AttributesBinder.AttributeFilter);

        }
        #endregion
    }
}

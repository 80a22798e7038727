/*
 * Holds the settings of a step that waits on files and transfers them to and from an AmlParam.
 * Load takes the wait mode from MODE and lets an ACTION key override it. It then reads the file
 * mask, in-use check, result targets, search options, exclusion mask, date limits and attribute
 * filter. Save writes the mode only under MODE, only when it differs from Exist, and leaves out
 * optional entries that are empty. Date limits and attribute filtering are kept in nested binders
 * created by the constructor.
 */
using System;
using System.Text;

using BelveNex.Plugins;
using BelveNex.Plugins.Utilities;


using BelveNex.Plugins.File.Actions;
namespace BelveNex.Plugins.File.Binders.File
{
    /// <summary>
    /// Indicates the binder of WaitForFile Action
    /// </summary>
    public class WaitForFileBinder : GenericBinder
    {

        /// <summary>
        /// Keys for the AmlParam. MODE and ACTION both hold the wait mode, and Load lets ACTION
        /// take precedence.
        /// </summary>
        private const string PMode = "MODE";
        private const string PAction = "ACTION";
        private const string PFile = "FILE";
        private const string PResultDataset = "RESULTDATASET";
        private const string PResultVariable = "RESULTVARIABLE";
        private const string PInUse = "INUSE";
        private const string PIncludeSubFolders = "SUBFOLDERS";
        private const string PMatchCase = "MATCHCASE";
        private const string PExcludeMask = "EXCLUDE";
        private const string PExcludeRegularExpression = "RE";

        private const string PIfNewerThan = "ISNEWERTHAN";
        private const string PIfOlderThan = "ISOLDERTHAN";
        private const string PAttributeFilter = "ATTRFILTER";

        WaitForFileMode _Mode;
        string _File;
        string _ResultDataset;
        string _ResultVariable;

        bool _InUse;
        bool _IncludeSubFolders;
        bool _MatchCase;
        string _ExcludeMask;
        bool _ExcludeRegularExpression;

        /// <summary>
        /// Set when the matching date key exists in the parameters; Save writes a date expression
        /// only while its flag is true.
        /// </summary>
        bool _HasIfNewerThan;
        bool _HasIfOlderThan;



        public WaitForFileMode Mode
        {
            get { return _Mode; }
            set { _Mode = value; RaisePropertyChanged("Mode"); }
        }

        public string File
        {
            get { return _File; }
            set { _File = value; RaisePropertyChanged("File"); }
        }

        public string ResultDataset
        {
            get { return _ResultDataset; }
            set { _ResultDataset = value; RaisePropertyChanged("ResultDataset"); }
        }

        public string ResultVariable
        {
            get { return _ResultVariable; }
            set { _ResultVariable = value; RaisePropertyChanged("ResultVariable"); }
        }

        public bool InUse
        {
            get { return _InUse; }
            set { _InUse = value; RaisePropertyChanged("InUse"); }
        }

        public bool IncludeSubFolders
        {
            get { return _IncludeSubFolders; }
            set { _IncludeSubFolders = value; RaisePropertyChanged("IncludeSubFolders"); }
        }

        public bool MatchCase
        {
            get { return _MatchCase; }
            set { _MatchCase = value; RaisePropertyChanged("MatchCase"); }
        }

        public string ExcludeMask
        {
            get { return _ExcludeMask; }
            set { _ExcludeMask = value; RaisePropertyChanged("ExcludeMask"); }
        }

        public bool ExcludeRegularExpression
        {
            get { return _ExcludeRegularExpression; }
            set { _ExcludeRegularExpression = value; RaisePropertyChanged("ExcludeRegularExpression"); }
        }

        public bool HasIfNewerThan
        {
            get { return _HasIfNewerThan; }
            set { _HasIfNewerThan = value; RaisePropertyChanged("HasIfNewerThan"); }
        }
        public DateTimeBinder IfNewerThan { get; private set; }
        
        public bool HasIfOlderThan
        {
            get { return _HasIfOlderThan; }
            set { _HasIfOlderThan = value; RaisePropertyChanged("HasIfOlderThan"); }
        }
        public DateTimeBinder IfOlderThan { get; private set; }


        public FileAttributesBinder AttributesBinder { get; private set; }



        /// <summary>
        /// Creates the nested binders so Load and Save can use their properties directly.
        /// </summary>
        public WaitForFileBinder()
        {
            AttributesBinder = new FileAttributesBinder();
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
        }

        /// <summary>
        /// Required - The file to wait
        /// </summary>
        public string RFile
        {
            get
            {
                // A null, empty or whitespace-only File throws with the FILE key name.
                if (string.IsNullOrWhiteSpace(this.File)) throw new MissingRequiredParameterException(PFile);
                return this.File;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            // An absent MODE gives Exist. When ACTION is present its value replaces this one, with
            // the same Exist default.
            Mode = p.GetEnum<WaitForFileMode>(PMode, WaitForFileMode.Exist);
            if(p.Has(PAction))
            {
                //V2.0

                Mode = p.GetEnum<WaitForFileMode>(PAction, WaitForFileMode.Exist);
            }
            this.File = p.GetString(PFile);
            // InUse falls back to true when the key is absent, and Save passes the same true
            // argument.
            InUse = p.GetBoolean(PInUse,true);
            ResultVariable = p.GetString(PResultVariable);
            ResultDataset = p.GetString(PResultDataset);
            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
            MatchCase = p.GetBoolean(PMatchCase);

            ExcludeMask = p.GetString(PExcludeMask);
            // The regular-expression flag is read only alongside a non-empty mask; otherwise it
            // keeps its earlier value.
            if (!string.IsNullOrEmpty(ExcludeMask))
                ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);

            // Presence alone sets a Has flag, and it is never cleared here. The expression is
            // assigned even when the key is missing.
            if (p.Has(PIfNewerThan)) HasIfNewerThan = true;
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);
            if (p.Has(PIfOlderThan)) HasIfOlderThan = true;
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);
            AttributesBinder.AttributeFilter = p.GetString(PAttributeFilter);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // Exist is Load's default and is not written. The mode is written only under MODE,
            // never under ACTION.
            if (Mode != WaitForFileMode.Exist) p.Set(PMode, Mode);
            p.Set(PFile, this.File);
            p.Set(PInUse, InUse,true);
            // Result targets are written only when non-empty, while IncludeSubFolders and
            // MatchCase are always written.
            if (!string.IsNullOrEmpty(ResultVariable)) p.Set(PResultVariable, ResultVariable);
            if (!string.IsNullOrEmpty(ResultDataset)) p.Set(PResultDataset, ResultDataset);
            p.Set(PIncludeSubFolders, IncludeSubFolders);
            p.Set(PMatchCase, MatchCase);

            // The mask and the regular-expression flag are stored together or not at all, matching
            // how Load reads them.
            if (!string.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);
                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }
            // A date expression held while its Has flag is false is not saved.
            if (HasIfNewerThan)
            {
                p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);

            }
            if (HasIfOlderThan)
            {
                p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);

            }
            // The attribute filter is skipped when it is null, empty or whitespace.
            if (!string.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter)) p.Set(PAttributeFilter, AttributesBinder.AttributeFilter);
        }

    }

}

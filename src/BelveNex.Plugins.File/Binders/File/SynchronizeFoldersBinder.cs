/*
 * Stores the settings for synchronizing two folders and maps them to and from AmlParam keys.
 * Folder1 and Folder2 can come from FOLDER1/FOLDER2 or from the SOURCE/DEST keys, which take
 * precedence, but Save writes only the FOLDER keys. SyncType and ExactCopy are linked: setting
 * SyncType to Bidirectional clears ExactCopy, and Save stores the method and the exact-copy flag
 * only for Unidirectional. When ExactCopy is on, the mask and folder-option keys are left out of
 * the saved parameters.
 */
using BelveNex.Plugins.File.Actions;
using System;
using BelveNex.Plugins.Utilities;
using BelveNex.Common.Plugins;
using BelveNex.Plugins.Binding;

namespace BelveNex.Plugins.File.Binders.File
{
    public class SynchronizeFoldersBinder : GenericBinder
    {
        private const string PFolder1 = "FOLDER1";
        private const string PFolder2 = "FOLDER2";
        private const string PResultDataset = "RESULTDATASET";
        private const string PSource = "SOURCE";
        private const string PDest = "DEST";
        private const string PSyncType = "METHOD";
        private const string PExactCopy = "EXACTCOPY";
        private const string PIncludeMask = "INCLUDE";
        private const string PExcludeMask = "EXCLUDE";
        private const string PIncludeSubFolders = "SUBFOLDERS";
        private const string PIncludeReadOnly = "INCLUDEREADONLY";
        /// <summary>
        /// Serves both as Load's default for INCLUDE and as the value Save skips, so "*.*" is never
        /// written.
        /// </summary>
        private const string DIncludeMask = "*.*";

        private string _Folder1;
        private string _Folder2;
        private string _ResultDataset;

        private SynchronizationType _SyncType;
        private bool _ExactCopy;
        private string _IncludeMask;
        private string _ExcludeMask;
        private bool _IncludeSubFolders;
        private bool _IncludeReadOnly;

        public string Folder1
        {
            get { return _Folder1; }
            set
            {
                _Folder1 = value;
                RaisePropertyChanged("Folder1");
            }
        }

        public string Folder2
        {
            get { return _Folder2; }
            set
            {
                _Folder2 = value;
                RaisePropertyChanged("Folder2");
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

        public SynchronizationType SyncType
        {
            get { return _SyncType; }
            set
            {
                _SyncType = value;
                UpdateExactCopy();
                RaisePropertyChanged("SyncType");
            }
        }

        /// <summary>
        /// Only ever clears ExactCopy; switching to Unidirectional leaves ExactCopy as it was.
        /// </summary>
        private void UpdateExactCopy()
        {
            if (_SyncType == SynchronizationType.Bidirectional)
            {
                ExactCopy = false;
            }
        }

        public bool ExactCopy
        {
            get { return _ExactCopy; }
            set
            {
                _ExactCopy = value;
                RaisePropertyChanged("ExactCopy");
            }
        }

        public string IncludeMask
        {
            get { return _IncludeMask; }
            set
            {
                _IncludeMask = value;
                RaisePropertyChanged("IncludeMask");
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

        public bool IncludeSubFolders
        {
            get { return _IncludeSubFolders; }
            set
            {
                _IncludeSubFolders = value;
                RaisePropertyChanged("IncludeSubFolders");
            }
        }

        public bool IncludeReadOnly
        {
            get { return _IncludeReadOnly; }
            set
            {
                _IncludeReadOnly = value;
                RaisePropertyChanged("IncludeReadOnly");
            }
        }

        /// <summary>
        /// RFolder1 and RFolder2 report the FOLDER key as missing even when the value was meant to
        /// come from SOURCE or DEST.
        /// </summary>
        public string RFolder1
        {
            get
            {
                if (String.IsNullOrWhiteSpace(Folder1))
                    throw new MissingRequiredParameterException(PFolder1);
                return Folder1;
            }
        }
        public string RFolder2
        {
            get
            {
                if (String.IsNullOrWhiteSpace(Folder2))
                    throw new MissingRequiredParameterException(PFolder2);
                return Folder2;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            Folder1 = p.GetString(PFolder1);
            Folder2 = p.GetString(PFolder2);
            ResultDataset = p.GetString(PResultDataset);
            // SOURCE and DEST are applied after FOLDER1 and FOLDER2, so when both forms are
            // present the SOURCE/DEST values win.
            if (p.Has(PSource))
                Folder1 = p.GetString(PSource);
            if (p.Has(PDest))
                Folder2 = p.GetString(PDest);

            SyncType = p.GetEnum<SynchronizationType>(PSyncType, SynchronizationType.Bidirectional, false);
            // ExactCopy is assigned after SyncType, so the value read here replaces the reset that
            // the SyncType setter performs for Bidirectional.
            ExactCopy = p.GetBoolean(PExactCopy);

            IncludeMask = p.GetString(PIncludeMask, DIncludeMask);
            ExcludeMask = p.GetString(PExcludeMask);
            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
            IncludeReadOnly = p.GetBoolean(PIncludeReadOnly);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PFolder1, Folder1);
            p.Set(PFolder2, Folder2);

            // ResultDataset is optional and is written only when not blank; no R-prefixed getter
            // checks it.
            if (!string.IsNullOrWhiteSpace(ResultDataset))
                p.Set(PResultDataset, ResultDataset);

            // Bidirectional is Load's default, so it writes neither METHOD nor EXACTCOPY.
            if (SyncType == SynchronizationType.Unidirectional)
            {
                p.Set(PSyncType, SyncType);
                p.Set(PExactCopy, ExactCopy);
            }
            // The filter options are saved only without exact copy; with ExactCopy true, none of
            // INCLUDE, EXCLUDE, SUBFOLDERS or INCLUDEREADONLY is written.
            if (!ExactCopy)
            {
                // An empty mask is not saved either, so a later Load brings INCLUDE back as "*.*".
                if (!String.IsNullOrEmpty(IncludeMask) && !IncludeMask.Equals(DIncludeMask))
                {
                    p.Set(PIncludeMask, IncludeMask);
                }
                if (!String.IsNullOrEmpty(ExcludeMask))
                    p.Set(PExcludeMask, ExcludeMask);
                // Unlike the masks, these two flags are written even when false.
                p.Set(PIncludeSubFolders, IncludeSubFolders);
                p.Set(PIncludeReadOnly, IncludeReadOnly);
            }
        }

    }
}

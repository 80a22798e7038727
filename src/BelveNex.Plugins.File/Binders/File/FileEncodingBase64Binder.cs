/*
 * Holds the settings of the Base64 file encode/decode step and moves them to and from an AmlParam.
 * Load reads source, destination, direction, encoding and mode. It reads each group of dependent
 * options only when its controlling value allows, for example overwrite refinements only when
 * overwrite is on. Save mirrors these gates and omits ACTION and ENCODING when they hold the
 * defaults Load falls back to, so those values survive a round trip. Date limits and the attribute
 * filter live in sub-binders created once in the constructor.
 */
using System;
using System.Text;
using System.ComponentModel.Design;
using System.Windows;
using System.Reflection;
using System.IO;

using BelveNex.Utilities;
using BelveNex.Utilities.UI.Attributes;
using BelveNex.Utilities.UI.Controls;
using BelveNex.Resources.Plugins;
using BelveNex;
using BelveNex.Core;
using BelveNex.Plugins;
using BelveNex.Core.Attributes;
using BelveNex.Core.AMX;
using AMX;
using R = BelveNex.Resources.Plugins.File.R;
using BelveNex.Plugins.Utilities;

namespace BelveNex.Plugins.File.Binders.File
{
    public class FileEncodingBase64Binder : GenericBinder
    {
        #region Private Members

        private String _Source;
        private String _Destination;
        private Actions.EncodingAction _Action;
        private Actions.Base64Encoding _Base64Encoding;
        private Actions.FileModeOperation _FileMode;
        private Boolean _IncludeSubFolders;
        private Boolean _PreserveFolderStructure;
        private Boolean _MergeIfFolderExist;
        private Boolean _OnlyFolderStructure;
        private Boolean _OverwriteIfExist;
        private Boolean _OverwriteNewer;
        private Boolean _OverwriteIfAtDestination;
        private Boolean _OverwriteReadOnly;
        private Boolean _OverwriteHidden;
        private Boolean _ResetArchiveFlag;
        private String _ExcludeMask;
        private Boolean _ExcludeRegularExpression;
        /// <summary>
        /// These flags decide whether the date expressions in IfNewerThan and IfOlderThan are saved
        /// and described; the expressions themselves are kept even when a flag is false.
        /// </summary>
        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;

        #endregion

        #region Contructor
        public FileEncodingBase64Binder()
        {
            // The sub-binders are created only here, and their setters are private, so Load, Save
            // and the activity's description all work on these same instances.
            this.AttributesBinder = new FileAttributesBinder();
            this.IfNewerThan = new DateTimeBinder();
            this.IfOlderThan = new DateTimeBinder();
        }

        #endregion
        #region Properties
        /// <summary>
        /// Like each property backed by a private field here, stores the value and then raises a
        /// change notice under the property's own name.
        /// </summary>
        public String Source
        {
            get { return this._Source; }
            set
            {
                this._Source = value;
                RaisePropertyChanged("Source");
            }
        }

        public String Destination
        {
            get { return this._Destination; }
            set
            {
                this._Destination = value;
                RaisePropertyChanged("Destination");
            }
        }

        public Actions.EncodingAction Action
        {
            get { return this._Action; }
            set
            {
                this._Action = value;
                RaisePropertyChanged("Action");
            }
        }

        public Actions.Base64Encoding Base64Encoding
        {
            get { return this._Base64Encoding; }
            set
            {
                this._Base64Encoding = value;
                RaisePropertyChanged("Base64Encoding");
            }
        }

        public Actions.FileModeOperation FileMode
        {
            get { return this._FileMode; }
            set
            {
                this._FileMode = value;
                RaisePropertyChanged("FileMode");
            }
        }

        public Boolean IncludeSubFolders
        {
            get { return this._IncludeSubFolders; }
            set
            {
                this._IncludeSubFolders = value;
                RaisePropertyChanged("IncludeSubFolders");
            }
        }


        public Boolean PreserveFolderStructure
        {
            get { return this._PreserveFolderStructure; }
            set
            {
                this._PreserveFolderStructure = value;
                RaisePropertyChanged("PreserveFolderStructure");
            }
        }


        public Boolean MergeIfFolderExist
        {
            get { return this._MergeIfFolderExist; }
            set
            {
                this._MergeIfFolderExist = value;
                RaisePropertyChanged("MergeIfFolderExist");
            }
        }

        public Boolean OnlyFolderStructure
        {
            get { return this._OnlyFolderStructure; }
            set
            {
                this._OnlyFolderStructure = value;
                RaisePropertyChanged("OnlyFolderStructure");
            }
        }


        public Boolean OverwriteIfExist
        {
            get { return this._OverwriteIfExist; }
            set
            {
                this._OverwriteIfExist = value;
                RaisePropertyChanged("OverwriteIfExist");
            }
        }
        public Boolean OverwriteNewer
        {
            get { return this._OverwriteNewer; }
            set
            {
                this._OverwriteNewer = value;
                RaisePropertyChanged("OverwriteNewer");
            }
        }
        public Boolean OverwriteIfAtDestination
        {
            get { return this._OverwriteIfAtDestination; }
            set
            {
                this._OverwriteIfAtDestination = value;
                RaisePropertyChanged("OverwriteIfAtDestination");
            }
        }
        public Boolean OverwriteReadOnly
        {
            get { return this._OverwriteReadOnly; }
            set
            {
                this._OverwriteReadOnly = value;
                RaisePropertyChanged("OverwriteReadOnly");
            }
        }
        public Boolean OverwriteHidden
        {
            get { return this._OverwriteHidden; }
            set
            {
                this._OverwriteHidden = value;
                RaisePropertyChanged("OverwriteHidden");
            }
        }
        public Boolean ResetArchiveFlag
        {
            get { return this._ResetArchiveFlag; }
            set
            {
                this._ResetArchiveFlag = value;
                RaisePropertyChanged("ResetArchiveFlag");
            }
        }
        public String ExcludeMask
        {
            get { return this._ExcludeMask; }
            set
            {
                this._ExcludeMask = value;
                RaisePropertyChanged("ExcludeMask");
            }
        }
        public Boolean ExcludeRegularExpression
        {
            get { return this._ExcludeRegularExpression; }
            set
            {
                this._ExcludeRegularExpression = value;
                RaisePropertyChanged("ExcludeRegularExpression");
            }
        }

        public bool HasIfNewerThan
        {
            get
            {
                return this._HasIfNewerThan;
            }
            set
            {
                this._HasIfNewerThan = value;
                RaisePropertyChanged("HasIfNewerThan");
            }
        }
        /// <summary>
        /// Created in the constructor and never replaced. HasIfNewerThan, not this object, decides
        /// whether its expression is saved and shown.
        /// </summary>
        public DateTimeBinder IfNewerThan
        {
            get;
            private set;
        }

        public bool HasIfOlderThan
        {
            get
            {
                return this._HasIfOlderThan;
            }
            set
            {
                this._HasIfOlderThan = value;
                RaisePropertyChanged("HasIfOlderThan");
            }
        }
        public DateTimeBinder IfOlderThan
        {
            get;
            private set;
        }

        /// <summary>
        /// Holds the attribute filter string. Save writes ATTRFILTER only when the filter is
        /// non-blank, and FileEncodingBase64Activity appends its description.
        /// </summary>
        public FileAttributesBinder AttributesBinder
        {
            get;
            private set;
        }

        #region Runtime
        public String RSource
        {
            get
            {
                // Unlike the VerifyBinder getters, null and empty both count as missing here,
                // reported under the same key name Load reads.
                if (String.IsNullOrEmpty(this.Source))
                {
                    throw new MissingRequiredParameterException("SOURCE");
                }
                return this.Source;
            }
        }

        public String RDestination
        {
            get
            {
                if (String.IsNullOrEmpty(this.Destination))
                {
                    throw new MissingRequiredParameterException("DEST");
                }
                return this.Destination;
            }
        }
        #endregion
        #endregion

        #region Binder Methods
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            //load the common details
            this.Source = p.GetString("SOURCE");
            this.Destination = p.GetString("DEST");
            // When a key is absent, these fall back to Encode, UTF8 and File. Save relies on the
            // first two by omitting them when they hold these values.
            this.Action = p.GetEnum<Actions.EncodingAction>("ACTION", Actions.EncodingAction.Encode);
            this.Base64Encoding = p.GetEnum<Actions.Base64Encoding>("ENCODING", Actions.Base64Encoding.UTF8);
            this.FileMode = p.GetEnum<Actions.FileModeOperation>("MODE", Actions.FileModeOperation.File);
            //folder operation specific load

            if (this.FileMode == Actions.FileModeOperation.Folder)
            {
                // Folder mode reads only the merge and folder-structure flags; the subfolder,
                // preserve and archive flags keep whatever value they had before Load.
                this.MergeIfFolderExist = p.GetBoolean("MERGEFOLDER");
                this.OnlyFolderStructure = p.GetBoolean("ONLYFOLDERSTRUCT");
            }
            else
            {
                this.IncludeSubFolders = p.GetBoolean("SUBFOLDERS");
                // KEEPFOLDERSTRUCT is read only when subfolders are included, matching Save, which
                // writes both keys together only in that case.
                if (this.IncludeSubFolders)
                {
                    this.PreserveFolderStructure = p.GetBoolean("KEEPFOLDERSTRUCT");
                }
                this.ResetArchiveFlag = p.GetBoolean("ARCHIVETURNOFF");
            }
            //overwrite option specific
            this.OverwriteIfExist = p.GetBoolean("OVERWRITE");
            // The four overwrite refinements are read only when OVERWRITE is true; otherwise they
            // keep their earlier values, and Save skips them.
            if (this.OverwriteIfExist)
            {
                this.OverwriteNewer = p.GetBoolean("ISNEWER");
                this.OverwriteIfAtDestination = p.GetBoolean("ONLYIFEXIST");
                this.OverwriteReadOnly = p.GetBoolean("OVERWRITEREADONLY");
                this.OverwriteHidden = p.GetBoolean("OVERWRITEHIDDEN");
            }
            this.ExcludeMask = p.GetString("EXCLUDE");
            // The RE flag only applies with a mask, so it is read only when EXCLUDE holds a
            // non-empty value.
            if (!String.IsNullOrEmpty(this.ExcludeMask))
            {
                this.ExcludeRegularExpression = p.GetBoolean("RE");
            }
            // The presence of ISNEWERTHAN turns the flag on, and Load never turns it off. The
            // expression is assigned whether or not the key exists.
            if (p.Has("ISNEWERTHAN"))
            {
                this.HasIfNewerThan = true;
            }
            this.IfNewerThan.DateTimeExpression = p.GetString("ISNEWERTHAN");
            // ISOLDERTHAN follows the same rule for HasIfOlderThan and its expression.
            if (p.Has("ISOLDERTHAN"))
            {
                this.HasIfOlderThan = true;
            }
            this.IfOlderThan.DateTimeExpression = p.GetString("ISOLDERTHAN");
            this.AttributesBinder.AttributeFilter = p.GetString("ATTRFILTER");
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            // add the parameters
            p.Set("SOURCE", this.Source);
            p.Set("DEST", this.Destination);
            // Example: Decode is written as ACTION, while Encode leaves no key and loads back as
            // Encode.
            if (this.Action != Actions.EncodingAction.Encode)
            {
                //because encoding is the default operation
                p.Set("ACTION", this.Action);
            }

            // Load reads a missing ENCODING as UTF8, so UTF32 is written here and UTF8 is not.
            if (this.Base64Encoding != Actions.Base64Encoding.UTF8)
            {
                p.Set("ENCODING", this.Base64Encoding);
            }
            // MODE is always written, even though File is Load's default.
            p.Set("MODE", this.FileMode);
            if (this.FileMode == Actions.FileModeOperation.File)
            {
                // With subfolders off, neither SUBFOLDERS nor KEEPFOLDERSTRUCT is written.
                // ARCHIVETURNOFF is written in file mode whether it is true or false.
                if (this.IncludeSubFolders)
                {
                    p.Set("SUBFOLDERS", this.IncludeSubFolders);
                    p.Set("KEEPFOLDERSTRUCT", this.PreserveFolderStructure);
                }
                p.Set("ARCHIVETURNOFF", this.ResetArchiveFlag);
            }
            else
            {
                // Folder mode writes its two flags unconditionally, the counterpart of the folder
                // branch in Load.
                p.Set("MERGEFOLDER", this.MergeIfFolderExist);
                p.Set("ONLYFOLDERSTRUCT", this.OnlyFolderStructure);
            }
            // OVERWRITE and its refinements are written only when overwrite is on, the same gate
            // Load uses before reading them.
            if (this.OverwriteIfExist)
            {
                p.Set("OVERWRITE", this.OverwriteIfExist);
                p.Set("ISNEWER", this.OverwriteNewer);
                p.Set("ONLYIFEXIST", this.OverwriteIfAtDestination);
                p.Set("OVERWRITEREADONLY", this.OverwriteReadOnly);
                p.Set("OVERWRITEHIDDEN", this.OverwriteHidden);
            }
            // RE is written only together with a non-empty mask, matching the condition under
            // which Load reads it.
            if (!String.IsNullOrEmpty(this.ExcludeMask))
            {
                p.Set("EXCLUDE", this.ExcludeMask);
                p.Set("RE", this.ExcludeRegularExpression);
            }
            // Each date expression is saved only when its Has flag is set, so a flag that is off
            // drops the limit even if an expression is held.
            if (this.HasIfNewerThan)
            {
                p.Set("ISNEWERTHAN", this.IfNewerThan.DateTimeExpression);
            }

            if (this.HasIfOlderThan)
            {
                p.Set("ISOLDERTHAN", this.IfOlderThan.DateTimeExpression);
            }

            // A blank attribute filter writes nothing.
            if (!string.IsNullOrWhiteSpace(this.AttributesBinder.AttributeFilter))
            {
                p.Set("ATTRFILTER", this.AttributesBinder.AttributeFilter);
            }
        }
        #endregion
    }
}

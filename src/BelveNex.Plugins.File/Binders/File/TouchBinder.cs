/*
 * Holds the settings for changing file timestamps and read-only handling across a file or folder
 * selection, and maps them to and from AmlParam keys. The three timestamps and the newer/older
 * filters each pair a Has flag with a DateTimeBinder that holds the date expression. Load sets a
 * flag when its key is present, and Save writes an expression only when its flag is set. The
 * sub-binders are created once in the constructor and have private setters, so Load and Save work
 * on the same instances. RSource and RHasTouchDateTime are the checked accessors that throw
 * MissingRequiredParameterException.
 */
using System;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.Utilities;
using BelveNex.Common.Plugins;
using BelveNex.Plugins.Binding;

namespace BelveNex.Plugins.File.Binders.File
{
    public class TouchBinder : GenericBinder
    {
        private const string PFileMode = "MODE";
        private const string PSource = "SOURCE";
        private const string PFile = "FILE";
        private const string PCreationTime = "CREATIONTIME";
        private const string PLastAccessedTime = "LASTACCESSTIME";
        private const string PLastWriteTime = "LASTWRITETIME";
        private const string PTouchType = "TOUCH";
        private const string PReadOnlyOption = "READONLYFILE";
        private const string PTouchDate = "TOUCHDATE";
        private const string PTouchTime = "TOUCHTIME";
        private const string PIncludeSubFolders = "SUBFOLDERS";
        private const string PExcludeMask = "EXCLUDE";
        private const string PExcludeRegularExpression = "RE";
        private const string PIfNewerThan = "ISNEWERTHAN";
        private const string PIfOlderThan = "ISOLDERTHAN";
        private const string PAttributeFilter = "ATTRFILTER";

        /// <summary>
        /// Every DateTimeBinder and the attribute binder exist from construction, so Load can
        /// assign DateTimeExpression and AttributeFilter without null checks.
        /// </summary>
        public TouchBinder()
        {
            AttributesBinder = new FileAttributesBinder();
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();
            CreationTime = new DateTimeBinder();
            LastAccessedTime = new DateTimeBinder();
            LastWriteTime = new DateTimeBinder();
        }

        private FileModeOperation _FileMode;

        public FileModeOperation FileMode
        {
            get { return _FileMode; }
            set
            {
                _FileMode = value;
                RaisePropertyChanged("FileMode");
            }
        }


        private string _Source;

        public string Source
        {
            get { return _Source; }
            set
            {
                _Source = value;
                RaisePropertyChanged("Source");
            }
        }

        private bool _HasCreationTime;

        public bool HasCreationTime
        {
            get { return _HasCreationTime; }
            set
            {
                _HasCreationTime = value;
                RaisePropertyChanged("HasCreationTime");
            }
        }

        /// <summary>
        /// Keeps its expression even when HasCreationTime is false; only the flag decides whether
        /// Save writes it.
        /// </summary>
        public DateTimeBinder CreationTime { get; private set; }

        private bool _HasLastAccessedTime;

        public bool HasLastAccessedTime
        {
            get { return _HasLastAccessedTime; }
            set
            {
                _HasLastAccessedTime = value;
                RaisePropertyChanged("HasLastAccessedTime");
            }
        }

        public DateTimeBinder LastAccessedTime { get; private set; }

        private bool _HasLastWriteTime;

        public bool HasLastWriteTime
        {
            get { return _HasLastWriteTime; }
            set
            {
                _HasLastWriteTime = value;
                RaisePropertyChanged("HasLastWriteTime");
            }
        }

        public DateTimeBinder LastWriteTime { get; private set; }

        private TouchFileTypes _TouchType;

        public TouchFileTypes TouchType
        {
            get { return _TouchType; }
            set
            {
                _TouchType = value;
                RaisePropertyChanged("TouchType");
            }
        }

        private ReadOnlyOptions _ReadOnlyOption;

        public ReadOnlyOptions ReadOnlyOption
        {
            get { return _ReadOnlyOption; }
            set
            {
                _ReadOnlyOption = value;
                RaisePropertyChanged("ReadOnlyOption");
            }
        }

        private bool _IncludeSubFolders;
        public bool IncludeSubFolders
        {
            get { return _IncludeSubFolders; }
            set
            {
                _IncludeSubFolders = value;
                RaisePropertyChanged("IncludeSubFolders");
            }
        }

        private string _ExcludeMask;
        public string ExcludeMask
        {
            get { return _ExcludeMask; }
            set
            {
                _ExcludeMask = value;
                RaisePropertyChanged("ExcludeMask");
            }
        }

        private bool _ExcludeRegularExpression;

        public bool ExcludeRegularExpression
        {
            get { return _ExcludeRegularExpression; }
            set
            {
                _ExcludeRegularExpression = value;
                RaisePropertyChanged("ExcludeRegularExpression");
            }
        }

        private bool _HasIfNewerThan;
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

        private bool _HasIfOlderThan;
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

        public FileAttributesBinder AttributesBinder
        {
            get; private set;
        }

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
        /// Throws when none of the three Has flags is set, naming CREATIONTIME as the missing key,
        /// and otherwise returns true; it never returns false.
        /// </summary>
        public bool RHasTouchDateTime
        {
            get
            {
                if (!HasLastWriteTime && !HasCreationTime && !HasLastAccessedTime)
                {
                    throw new MissingRequiredParameterException(PCreationTime);
                }
                return true;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // File is the fallback for a missing MODE and is also the value Save leaves out.
            FileMode = p.GetEnum<FileModeOperation>(PFileMode, FileModeOperation.File, false);

            // FILE takes precedence over SOURCE when both are present, while Save writes only
            // SOURCE.
            if (p.Has(PFile))
                Source = p.GetString(PFile);
            else
                Source = p.GetString(PSource);

            // Load only ever sets a Has flag to true, so a missing key leaves the flag at its
            // current value. The expression is assigned whether or not the key exists.
            if (p.Has(PCreationTime))
                HasCreationTime = true;
            CreationTime.DateTimeExpression = p.GetString(PCreationTime);

            if (p.Has(PLastAccessedTime))
                HasLastAccessedTime = true;
            LastAccessedTime.DateTimeExpression = p.GetString(PLastAccessedTime);

            if (p.Has(PLastWriteTime))
                HasLastWriteTime = true;
            LastWriteTime.DateTimeExpression = p.GetString(PLastWriteTime);

            // TOUCH gives the base choice, and TOUCHDATE and TOUCHTIME then override it in that
            // order. For example, TOUCH Both with TOUCHDATE and TOUCHTIME both true ends as Time,
            // because the TOUCHTIME check runs last. Save never writes TOUCHDATE or TOUCHTIME; it
            // writes TOUCH only when the type is not Both.
            TouchType = p.GetEnum<TouchFileTypes>(PTouchType, TouchFileTypes.Both, false);
            if (p.GetBoolean(PTouchDate))
                TouchType = TouchFileTypes.Date;
            if (p.GetBoolean(PTouchTime))
                TouchType = TouchFileTypes.Time;
            ReadOnlyOption = p.GetEnum<ReadOnlyOptions>(PReadOnlyOption, ReadOnlyOptions.Skip, false);

            IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
            ExcludeMask = p.GetString(PExcludeMask);
            // RE is read only when an exclude mask is present; otherwise ExcludeRegularExpression
            // keeps its current value. Save mirrors this by writing RE only together with a
            // non-empty EXCLUDE.
            if (!String.IsNullOrEmpty(ExcludeMask))
                ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);

            // IfNewerThan and IfOlderThan follow the same pattern as the timestamps: a present key
            // sets the Has flag, and the expression is copied either way.
            if (p.Has(PIfNewerThan))
                HasIfNewerThan = true;
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);

            if (p.Has(PIfOlderThan))
                HasIfOlderThan = true;
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);

            // AttributesBinder receives the raw ATTRFILTER text, and Save writes it back only when
            // it is not blank.
            AttributesBinder.AttributeFilter = p.GetString(PAttributeFilter);

        }
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            if (FileMode != FileModeOperation.File)
            {
                p.Set(PFileMode, FileMode);
            }

            // SOURCE is always written, blank or not, and the FILE key is never written.
            p.Set(PSource, Source);
            if (HasCreationTime)
                p.Set(PCreationTime, CreationTime.DateTimeExpression);
            if (HasLastAccessedTime)
                p.Set(PLastAccessedTime, LastAccessedTime.DateTimeExpression);
            if (HasLastWriteTime)
                p.Set(PLastWriteTime, LastWriteTime.DateTimeExpression);
            if (TouchType != TouchFileTypes.Both)
                p.Set(PTouchType, TouchType);
            // Skip is Load's default for READONLYFILE, so only the other options are saved.
            if (ReadOnlyOption != ReadOnlyOptions.Skip)
                p.Set(PReadOnlyOption, ReadOnlyOption);
            // SUBFOLDERS is written even when false.
            p.Set(PIncludeSubFolders, IncludeSubFolders);

            if (!String.IsNullOrEmpty(ExcludeMask))
            {
                p.Set(PExcludeMask, ExcludeMask);

                p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
            }

            // The newer/older filters are saved only when their Has flag is set, so an expression
            // entered while the flag is cleared is dropped on save.
            if (HasIfNewerThan)
                p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);
            if (HasIfOlderThan)
                p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);
            if (!String.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter))
                p.Set(PAttributeFilter, AttributesBinder.AttributeFilter);
        }


    }
}

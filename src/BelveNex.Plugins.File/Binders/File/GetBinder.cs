/*
 * Holds the settings of a step that reads information about files, folders or volumes, converting
 * between an AmlParam parameter set and change-notifying properties. The constructor fills
 * VolumeNames from the drives present on the machine, and Load uses its first entry as the default
 * volume name. Load resolves some keys by precedence (INCLUDE over MODE, FILE over SOURCE) and
 * derives VolumeType from whether a result dataset is named. Save branches on InfoType: the volume
 * case writes only volume keys, and the other cases write the source, the result targets and the
 * filter keys. Save omits some values that equal Load's defaults, such as a File MODE.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using BelveNex.Core.Exceptions;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.Utilities;
using Binder = BelveNex.Plugins.File.GenericBinder;

namespace BelveNex.Plugins.File.Binders.File
{
    public class GetBinder : Binder
    {
        private const string PInfoType = "MODE";
        private const string PSource = "SOURCE";
        private const string PResultDataset = "RESULTDATASET";
        private const string PResultVariable = "RESULTVARIABLE";
        private const string PFileProperty = "FILEPROPERTY";
        private const string PInclude = "INCLUDE";
        private const string PFile = "FILE";
        private const string PVolume = "VOLUME";
        private const string PVolumeName = "DRIVENAME";
        private const string PVolumeInfo = "DRIVEINFO";
        private const string PCalculateSize = "CALCULATEDIRSIZE";
        private const string PIncludeSubFolders = "SUBFOLDERS";
        private const string PMatchCase = "MATCHCASE";
        private const string PExcludeMask = "EXCLUDE";
        private const string PExcludeRegularExpression = "RE";
        private const string PIfNewerThan = "ISNEWERTHAN";
        private const string PIfOlderThan = "ISOLDERTHAN";
        private const string PAttributeFilter = "ATTRFILTER";

        private GetInfoType _InfoType;
        private string _Source;
        private string _ResultVariable;
        private FilePropertyType _FileProperty;
        private string _ResultDataset;
        private bool _CalculateSize;
        private VolumeType _VolumeType;
        private string _VolumeName;
        private VolumeInformation _VolumeInfo;
        private bool _IncludeSubFolders;
        private bool _MatchCase;
        private string _ExcludeMask;
        private bool _ExcludeRegularExpression;
        private bool _HasIfNewerThan;
        private bool _HasIfOlderThan;

        public GetBinder()
        {
            AttributesBinder = new FileAttributesBinder();
            IfNewerThan = new DateTimeBinder();
            IfOlderThan = new DateTimeBinder();

            // Drives are enumerated only here, at construction, and Load indexes the first element
            // of this collection as a default.
            VolumeNames = new ObservableCollection<string>(GetVolumeNames());
        }

        /// <summary>
        /// Returns the names of all the volumes available on this system.
        /// </summary>
        private IEnumerable<string> GetVolumeNames()
        {
            // DriveInfo.Name is the root form of each drive, such as "C:\" on Windows.
            foreach (var drive in DriveInfo.GetDrives())
                yield return drive.Name;
        }

        #region Properties

        public GetInfoType InfoType
        {
            get { return _InfoType; }
            set
            {
                _InfoType = value;
                RaisePropertyChanged("InfoType");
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

        public string ResultVariable
        {
            get { return _ResultVariable; }
            set
            {
                _ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
            }
        }

        public FilePropertyType FileProperty
        {
            get { return _FileProperty; }
            set
            {
                _FileProperty = value;
                RaisePropertyChanged("FileProperty");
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

        public bool CalculateSize
        {
            get { return _CalculateSize; }
            set
            {
                _CalculateSize = value;
                RaisePropertyChanged("CalculateSize");
            }
        }

        /// <summary>
        /// Has no key of its own: Load derives it from ResultDataset, and Save uses it to choose
        /// which volume keys to write.
        /// </summary>
        public VolumeType VolumeType
        {
            get { return _VolumeType; }
            set
            {
                _VolumeType = value;
                RaisePropertyChanged("VolumeType");
            }
        }

        public ObservableCollection<string> VolumeNames { get; private set; }

        public string VolumeName
        {
            get { return _VolumeName; }
            set
            {
                _VolumeName = value;
                RaisePropertyChanged("VolumeName");
            }
        }

        public VolumeInformation VolumeInfo
        {
            get { return _VolumeInfo; }
            set
            {
                _VolumeInfo = value;
                RaisePropertyChanged("VolumeInfo");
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

        public bool MatchCase
        {
            get { return _MatchCase; }
            set
            {
                _MatchCase = value;
                RaisePropertyChanged("MatchCase");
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
        /// Same contract as the delete binder's RSource: a null, empty or whitespace Source throws
        /// MissingRequiredParameterException naming SOURCE.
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

        #region Save / Load
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // Info Type
            InfoType = p.GetEnum(PInfoType, GetInfoType.File);
            // Include param overrides the info type
            if (p.Has(PInclude))
            {
                // INCLUDE is compared case-insensitively against "both". "Both" gives
                // GetInfoType.Both, while any other text or a null value gives Folder, so a MODE
                // read above is replaced whenever INCLUDE is present.
                var mode = p.GetString(PInclude);
                if(mode != null && mode.ToLower().Equals("both"))
                    InfoType = GetInfoType.Both;
                else
                    InfoType = GetInfoType.Folder;
            }
            // Explicit file param overrides the source
            if (p.Has(PFile))
                Source = p.GetString(PFile);
            else
                Source = p.GetString(PSource);
            // File Property
            FileProperty = p.GetEnum(PFileProperty, FilePropertyType.FullName);
            // Volume Info
            VolumeInfo = p.GetEnum(PVolumeInfo, VolumeInformation.VolumeType);
            ResultDataset = p.GetString(PResultDataset);
            ResultVariable = p.GetString(PResultVariable);
            CalculateSize = p.GetBoolean(PCalculateSize);
            // The default VolumeNames[0] is evaluated on every Load, even when DRIVENAME is
            // present. This line therefore needs at least one drive to have been found at
            // construction; with none, indexing the empty collection throws.
            VolumeName = p.GetString(PVolumeName, VolumeNames[0]);

            // A non-blank RESULTDATASET means all volumes, which matches Save's dataset branch;
            // otherwise it means one volume. For example, RESULTDATASET="Drives" gives AllVolumes,
            // and no key gives OneVolume.
            if (!string.IsNullOrWhiteSpace(ResultDataset))
            {
                VolumeType = VolumeType.AllVolumes;
            }
            else
            {
                VolumeType = VolumeType.OneVolume;
            }

            // Filter keys are read only for non-volume queries, matching Save, which writes none
            // of them in the volume branch. Load only ever sets the Has flags to true, never to
            // false.
            if (InfoType != GetInfoType.Volume)
            {
                IncludeSubFolders = p.GetBoolean(PIncludeSubFolders);
                MatchCase = p.GetBoolean(PMatchCase);
                ExcludeMask = p.GetString(PExcludeMask);
                if (!string.IsNullOrEmpty(ExcludeMask))
                    ExcludeRegularExpression = p.GetBoolean(PExcludeRegularExpression);
                if (p.Has(PIfNewerThan))
                    HasIfNewerThan = true;
                if (p.Has(PIfOlderThan))
                    HasIfOlderThan = true;
                AttributesBinder.AttributeFilter = p.GetString(PAttributeFilter);
            }

            // The date expressions are assigned outside the InfoType test, so they are read even
            // for volume queries, whose Has flags this Load leaves untouched.
            IfNewerThan.DateTimeExpression = p.GetString(PIfNewerThan);
            IfOlderThan.DateTimeExpression = p.GetString(PIfOlderThan);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // MODE is left out for the File default that Load assumes when the key is missing.
            if (InfoType != GetInfoType.File)
                p.Set(PInfoType, InfoType);

            // This branch writes either the single-volume keys or the dataset name, and the choice
            // agrees with how Load re-derives VolumeType from RESULTDATASET.
            if (InfoType == GetInfoType.Volume)
            {
                if (VolumeType == VolumeType.OneVolume)
                {
                    // VolumeName and ResultVariable are written even if empty, while VOLUMEINFO is
                    // skipped for its VolumeType default.
                    p.Set(PVolumeName, VolumeName);
                    if (VolumeInfo != VolumeInformation.VolumeType)
                        p.Set(PVolumeInfo, VolumeInfo);
                    p.Set(PResultVariable, ResultVariable);
                }
                else
                {
                    p.Set(PResultDataset, ResultDataset);
                }
            }
            else { // InfoType = either Both, File, Or Folder    
                p.Set(PSource, Source);

                // Here the result targets are optional: the variable and the dataset are each
                // written only when non-empty, and both may be present.
                if (!string.IsNullOrEmpty(ResultVariable))
                    p.Set(PResultVariable, ResultVariable);
                if (!string.IsNullOrEmpty(ResultDataset))
                    p.Set(PResultDataset, ResultDataset);

                // File Property
                p.Set(PFileProperty, FileProperty);

                // CALCULATEDIRSIZE is written only for Folder and Both, although Load reads it for
                // every info type.
                if (InfoType != GetInfoType.File)
                {
                    p.Set(PCalculateSize, CalculateSize);
                }

                // SUBFOLDERS and MATCHCASE are written unconditionally in this branch.
                p.Set(PIncludeSubFolders, IncludeSubFolders);
                p.Set(PMatchCase, MatchCase);
                if (!string.IsNullOrEmpty(ExcludeMask))
                {
                    p.Set(PExcludeMask, ExcludeMask);
                    p.Set(PExcludeRegularExpression, ExcludeRegularExpression);
                }
                // As in DeleteBinder, only the Has flags decide whether an expression is saved;
                // its text is written as it is, even if empty.
                if (HasIfNewerThan)
                {
                    p.Set(PIfNewerThan, IfNewerThan.DateTimeExpression);
                }
                if (HasIfOlderThan)
                {
                    p.Set(PIfOlderThan, IfOlderThan.DateTimeExpression);
                }
                // A blank attribute filter is treated as absent and is not written.
                if (!string.IsNullOrWhiteSpace(AttributesBinder.AttributeFilter))
                    p.Set(PAttributeFilter, AttributesBinder.AttributeFilter);
            }
        }
        #endregion
    }
}

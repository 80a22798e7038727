/*
 * Maps a stored AmlParam record for comparing two files to bindable properties: two paths, a
 * comparison mode and a checksum kind. Each setter raises a change notification. Load reads the
 * four keys, and the two enums fall back to the defaults it supplies. Save writes all four back
 * unconditionally. RFileA and RFileB are the checked accessors that reject a missing path.
 */
using BelveNex.Plugins.File.Actions;



namespace BelveNex.Plugins.File.Binders.File
{
    public class IfCompareFilesBinder : GenericBinder
    {
        #region Private Constants

        private const string PFileA = "FILEA";
        private const string PFileB = "FILEB";
        private const string PCompareType = "COMPARETYPE";
        /// <summary>
        /// The key name differs from the CheckSumType property it stores, so keep both in mind when
        /// matching saved records.
        /// </summary>
        private const string PHashType = "HASHTYPE";

        #endregion

        #region Public Properties
        private string _FileA;
        public string FileA
        {
            get
            {
                return _FileA;
            }
            set
            {
                _FileA = value;
                RaisePropertyChanged("FileA");
            }
        }
    

        private string _FileB;
        public string FileB
        {
            get
            {
                return _FileB;
            }
            set
            {
                _FileB = value;
                RaisePropertyChanged("FileB");
            }
        }
    
        private FileCompareType _CompareType;
        public FileCompareType CompareType
        {
            get
            {
                return _CompareType;
            }
            set
            {
                _CompareType = value;
                RaisePropertyChanged("CompareType");
            }
        }

        private CheckSumType _CheckSumType;
        public CheckSumType CheckSumType
        {
            get
            {
                return _CheckSumType;
            }
            set
            {
                _CheckSumType = value;
                RaisePropertyChanged("CheckSumType");
            }
        }
        #endregion

        #region Required Properties

        /// <summary>
        /// This throws MissingRequiredParameterException naming FILEA when the path is null, empty
        /// or whitespace. The check runs only when this accessor is read, not when the record is
        /// loaded.
        /// </summary>
        public string RFileA
        {
            get
            {
                if (string.IsNullOrWhiteSpace(FileA)) throw new MissingRequiredParameterException(PFileA);
                return FileA;
            }
        }

        public string RFileB
        {
            get
            {
                if (string.IsNullOrWhiteSpace(FileB)) throw new MissingRequiredParameterException(PFileB);
                return FileB;
            }
        }

        #endregion

        #region Public Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            FileA = p.GetString(PFileA);
            FileB = p.GetString(PFileB);
 
            // The second argument is the fallback passed to GetEnum: CRC for the hash type and
            // Size for the comparison mode.
            CheckSumType = p.GetEnum(PHashType, CheckSumType.CRC);
            CompareType = p.GetEnum(PCompareType, FileCompareType.Size);
      
        }
        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // Both paths are written even when blank, so an incomplete record can be saved. The
            // required-path check happens only through RFileA and RFileB.
            p.Set(PFileA, FileA);
            p.Set(PFileB, FileB);
            p.Set(PCompareType, CompareType, false);
            p.Set(PHashType, CheckSumType, false);

        }
        #endregion

    }
}

/*
 * Holds the settings of a file-join step as bindable properties and moves them to and from an
 * AmlParam parameter set. Load reads the file path, an optional destination and three flags, and
 * Save writes them back under the same keys. The destination key links the two directions: its
 * presence on load sets FileNameType, and on save FileNameType decides whether the key is written.
 * Each property setter raises a change notification carrying the property's own name.
 */
using BelveNex.Plugins.File.Actions;



namespace BelveNex.Plugins.File.Binders.File
{
    public class JoinFileBinder : GenericBinder
    {
        #region Private Constants

        /// <summary>
        /// Key names under which Load and Save read and write each setting in the parameter set.
        /// </summary>
        private const string PFile = "FILE";
        private const string PDestination = "DESTINATION"; 
        private const string POverWriteFile = "OVERWRITEFILE";
        private const string PAllFilePiecesMustExit = "ALLFILEPIECESMUSTEXIST";
        private const string PRecycleFilePieces = "RECYCLEFILEPIECES";

        #endregion

        #region Public Properties


        #region File
        private string _File;
        public string File
        {
            get
            {
                return _File;
            }
            set
            {
                _File = value;
                RaisePropertyChanged("File");
            }
        }

        #endregion

        #region FileNameType
        /// <summary>
        /// Not stored under a key of its own; Load derives it from whether DESTINATION is present,
        /// and Save uses it to decide whether to write that key.
        /// </summary>
        private FilenameType _FileNameType;
        public FilenameType FileNameType
        {
            get
            {
                return _FileNameType;
            }
            set
            {
                _FileNameType = value;
                RaisePropertyChanged("FileNameType");
            }
        }
        #endregion

        #region Destination
        private string _Destination;
        public string Destination
        {
            get
            {
                return _Destination;
            }
            set
            {
                _Destination = value;
                RaisePropertyChanged("Destination");
            }
        }
        #endregion

        #region bOverwrite
        private bool _bOverwrite;
        public bool bOverwrite
        {
            get
            {
                return _bOverwrite;
            }
            set
            {
                _bOverwrite = value;
                RaisePropertyChanged("bOverwrite");
            }
        }
        #endregion

        #region bAllFilePiecesMustExit
        private bool _bAllFilePiecesMustExit;
        public bool bAllFilePiecesMustExit
        {
            get
            {
                return _bAllFilePiecesMustExit;
            }
            set
            {
                _bAllFilePiecesMustExit = value;
                RaisePropertyChanged("bAllFilePiecesMustExit");
            }
        }
        #endregion

        #region bRecycleFilePieces
        private bool _bRecycleFilePieces;
        public bool bRecycleFilePieces
        {
            get
            {
                return _bRecycleFilePieces;
            }
            set
            {
                _bRecycleFilePieces = value;
                RaisePropertyChanged("bRecycleFilePieces");
            }
        }
        #endregion

        #endregion

        #region Required Properties
        /// <summary>
        /// Throws MissingRequiredParameterException naming the FILE key only when File is null; an
        /// empty or blank path is returned as is.
        /// </summary>
        public string RFile
        {
            get
            {
                if (File == null) throw new MissingRequiredParameterException(PFile);
                return File;
            }
        }

        #endregion

        #region Public Methods
        public override void Load(AmlParam p, IContext context)
        {
            // Base settings are loaded first, then this class reads its own keys from the same
            // parameter set.
            base.Load(p, context);

            File = p.GetString(PFile);

            // Example: a set holding DESTINATION gives Different plus the stored path; a set
            // without it gives Original, and Destination keeps whatever value it already had.
            if (p.Has(PDestination))
            {
                FileNameType = FilenameType.Different;
                Destination = p.GetString(PDestination);
            }
            else
            {
                FileNameType = FilenameType.Original;
            }

            bOverwrite = p.GetBoolean(POverWriteFile);
            bAllFilePiecesMustExit = p.GetBoolean(PAllFilePiecesMustExit);
            bRecycleFilePieces = p.GetBoolean(PRecycleFilePieces);
        }


        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(PFile, File);

            // With Original, any Destination text is not saved, so the next Load finds no key and
            // again yields Original.
            if (FileNameType == FilenameType.Different)
            {
                p.Set(PDestination, Destination);
            }

            p.Set(POverWriteFile, bOverwrite, false);
            p.Set(PAllFilePiecesMustExit, bAllFilePiecesMustExit, false);
            p.Set(PRecycleFilePieces, bRecycleFilePieces, false);
        }
        #endregion
    }
}

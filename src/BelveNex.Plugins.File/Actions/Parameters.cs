/*
 * Collects string constants used as parameter names across the file plugin's actions and
 * activities, loosely grouped by the operation they serve, along with a few default and option
 * values. Because they are const, their values are copied into each assembly that uses them at
 * compile time, so changing one means rebuilding those assemblies too.
 */
namespace BelveNex.Plugins.File.Actions
{
    public class Parameters
    {

        #region PM
        /// <summary>
        /// Parameter Name for Source
        /// </summary>
        public const string ParamSource = "SOURCE";
        /// <summary>
        /// Parameter Name for Destination
        /// </summary>
        public const string ParamDest = "DEST";
        /// <summary>
        /// Parameter Name for Dataset
        /// </summary>
        public const string ParamDataset = "RESULTDATASET";

        /// <summary>
        /// These four have no doc comments; as with the rest, the string value, not the constant
        /// name, is what callers receive.
        /// </summary>
        public const string ParamFolder = "FOLDER";
        public const string ParamMode = "MODE";
        public const string ParamAttrFilter = "ATTRFILTER";
        public const string ParamToRecycle = "TORECYCLE";
        /// <summary>
        /// File
        /// </summary>
        public const string ParamFile = "FILE";
        /// <summary>
        /// Result Variable
        /// </summary>
        public const string ParamResultVariable = "RESULTVARIABLE";
        /// <summary>
        /// Bytes Variable
        /// </summary>
        public const string ParamBytesVariable = "BYTESVARIABLE";
        /// <summary>
        /// Position, byte limit and new-position variable belong together with the file and
        /// bytes-variable names above for byte-level reads.
        /// </summary>
        public const string ParamPosition = "POSITION";
        public const string ParamMaxBytes = "MAXBYTES";
        public const string ParamNewPositionVariable = "NEWPOSITIONVARIABLE";
        public const string ParamEncoding = "ENCODING";
        public const string ParamDataToWrite = "DATA";
        public const string ParamAppend = "APPEND";
        public const string ParamDestination = "DESTINATION";

        public const string ParamSizeType = "SIZETYPE";
        public const string ParamByteType = "BYTETYPE";
        public const string ParamSize = "SIZE";
        public const string ParamOverWriteFile = "OVERWRITEFILE";
        
        /// <summary>
        /// The constant name and its value differ (Exit versus EXIST); code using the constant gets
        /// the value, so search for both spellings when tracing it.
        /// </summary>
        public const string ParamAllFilePiecesMustExit = "ALLFILEPIECESMUSTEXIST";
        public const string ParamRecycleFilePieces = "RECYCLEFILEPIECES";
        public const string ParamDestinationType = "DESTINATIONTYPE";

        public const string ParamCompareType = "COMPARETYPE";
        public const string ParamFileA = "FILEA";
        public const string ParamFileB = "FILEB";
        public const string ParamConcatenatedFile = "CONCATENATEDFILE";

        public const string ParamReadOnlyFile = "READONLYFILE";
        public const string ParamCreationTime = "CREATIONTIME";
        public const string ParamLastAccessTime = "LASTACCESSTIME";
        public const string ParamLastWriteTime = "LASTWRITETIME";
        public const string ParamTouchType = "TOUCH";
        public const string ParamAttributes = "ATTRIBUTES";

        /// <summary>
        /// The value is INCLUESUBFOLDERS, spelled unlike the constant name, and it is a separate
        /// string from SUBFOLDERS in ParamProcessSubFolders.
        /// </summary>
        public const string ParamIncludeSubfolders = "INCLUESUBFOLDERS";
        public const string ParamFileProperty = "FILEPROPERTY";
        public const string ParamDirSize = "DIRSIZE";

        public const string ParamHashType = "HASHTYPE";
        /// <summary>
        /// The name mentions a checksum calculation while the value reads INCLUDECHECKSUM; the
        /// value is what callers get.
        /// </summary>
        public const string ParamCalculateCheckSum = "INCLUDECHECKSUM";

        public const string ParamMethod = "METHOD";
        public const string ParamInclude = "INCLUDE";
        public const string ParamExclude = "EXCLUDE";
        /// <summary>
        /// A default value rather than a parameter name: the wildcard mask that matches file names
        /// with any extension.
        /// </summary>
        public const string Default_IncludeMask = "*.*";
        public const string ParamProcessSubFolders = "SUBFOLDERS";
        public const string ParamIncludeReadOnly = "INCLUDEREADONLY";
        public const string ParamExactCopy = "EXACTCOPY";
        /// <summary>
        /// Its value, CALCULATEDIRSIZE, is a different key from DIRSIZE in ParamDirSize.
        /// </summary>
        public const string ParamCalulateSize = "CALCULATEDIRSIZE";
        public const string ParamVolume = "VOLUME";
        public const string ParamDriveName="DRIVENAME";
        public const string ParamDriveInfo = "DRIVEINFO";
        /// <summary>
        /// VolumeSingle and VolumeAll are option values rather than parameter names.
        /// </summary>
        public const string VolumeSingle = "SINGLE";
        public const string VolumeAll = "ALL";
        public const string ParamTouchDate = "TOUCHDATE";
        public const string ParamTouchTime = "TOUCHTIME";
        public const string ParamFolderOnly = "FOLDERONLY";
        public const string ParamReadType = "READTYPE";
        public const string ParamFolder1 = "FOLDER1";
        public const string ParamFolder2 = "FOLDER2";
        public const string ParamReplaceNull = "REPLACENULL";

        public const string ParamReplace = "REPLACE";
        public const string ParamDelimiter = "DELIMITER";
        public const string ParamOnlyFileName = "ONLYFILENAME";

        public const string ParamFolders = "FOLDERS";
        public const string ParamFiles = "FILES";
        public const string ParamSort = "SORT";
        public const string ParamSortOn = "SORTON";
        public const string ParamInUse = "INUSE";
        public const string ParamAction = "ACTION";
        #endregion PM

        #region Defaults

        /// <summary>
        /// Holds the same string as ParamFolder, but they are separate constants, so changing one
        /// leaves the other as it is.
        /// </summary>
        public const string Default_Folder = "FOLDER";
        
        #endregion Defaults
    }
}

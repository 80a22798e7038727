/*
 * File-system error codes with explicit values, listed out of numeric order and carrying no
 * markup. After a general group, comments head a rename group and a CSV group.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;

namespace BelveNex.Plugins.File.Actions
{
    public enum FileError
    {
        /// <summary>
        /// Values 45000 to 45004 are spread over all three groups: FileSystemFailed,
        /// FolderAlreadyExist, NoFoldersFound, CSVtoDataset and HeaderHasNumeric.
        /// </summary>
        FileSystemFailed = 45000,
        CouldNotLocateFolder = 7009,
        FileNotExist = 7011,
        FilePieceSizeisOverFileSize=28024,
        FilePieceSizeisBelowMinumumSize=28025,
        DriveDoesnotExist=28016,
        FolderIsReadOnly=28017,
        CouldNotOpenFile=20039,
        AccessDenied=27213,

        //Rename action
        FileAlreadyExist = 27042,
        FileIsNewerThanSource = 27043,
        FileIsReadOnly = 27044,
        FileIsHidden = 27045,
        FileNotExistAtDestination = 27046,
        FolderAlreadyExist=45001,
        FolderNotExist=16403,     
        NoFilesFound=28033,
        NoFoldersFound=45002,
        NoFolderOPen=27215,  

        //CSV
        DatasetEmpty=20131,
        CSVtoDataset = 45003,
        HeaderHasNumeric=45004
    }
}

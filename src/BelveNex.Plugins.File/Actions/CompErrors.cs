/*
 * Archive error codes with explicit numeric values and no markup attributes. Apart from
 * ActionNotSupported, the values run from 27069 to 27083, skipping 27071 and 27080.
 */
using BelveNex.Resources.Plugins.File;
using EnumMarkupAttribute = BelveNex.Plugins.EnumMarkupAttribute;


namespace BelveNex.Plugins.File.Actions
{
    public enum CompErrors
    {
        ActionNotSupported = 18999,
        CouldNotOpenArchive = 27069,
        ArchiveIsBusy = 27070,
        FileNotFound = 27072,
        ArchiveNotExist = 27073,
        DirectoryNotExist = 27074,
        CouldNotReadArchive = 27075,
        InvalidArchive = 27076,
        InvalidCompression = 27077,
        InvalidPassword = 27078,
        CouldNotExtractFile = 27079,
        NoFileDecompressed = 27081,
        AccessDenied = 27082,
        FileAlreadyExists = 27083,
    }
}

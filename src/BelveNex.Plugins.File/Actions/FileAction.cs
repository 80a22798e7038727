/*
 * Registers the file-system action with the host. The attributes give its resource keys, help id,
 * license id, tag and default activity. The overrides supply the list of exceptions it can report,
 * an empty crypt passphrase, the order of its activities and a rewrite of legacy step markup. Each
 * method answers on its own, and no state is shared between them. UpgradeAML works on one tag line
 * at a time and matches legacy tags such as AMFILECOPY, the LegacyActivity tag that CopyActivity
 * declares.
 */
using BelveNex.Plugins.File.Activities.File;
using BelveNex.Resources.Plugins.File;
using System;
using System.Collections.Generic;

namespace BelveNex.Plugins.File.Actions
{
    /// <summary>
    /// The resource keys here are plain strings, so renaming a resource on R does not update them;
    /// CopyActivity, named as DefaultActivity below, also comes first in GetActivityOrder.
    /// </summary>
    [ActionMetadata(ResourceClass = typeof(R), HelpId = 1002800,
        TitleResource = "ActionTitleFile",
        DescriptionResource = "ActionDescriptionFile1",
        KeywordsResource = "KeywordsFileSystem",
        LicenseId = "00B62E4D-5B63-4AC1-B481-23C6A378CBB1")]
    [Action(Tag = "amfilesystem", DefaultActivity = typeof(CopyActivity))]
    public class FileAction : ActionInfo
    {
        /// <summary>
        /// Declare Exception to Display 
        /// </summary>
        /// <param name="exceptions"></param>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // The base exceptions are added first, so the list holds them ahead of the four
            // general exceptions and the file-specific ones that follow.
            base.DeclareExceptions(exceptions);
            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            // Each ActivityException below pairs a FileError code with the R message it carries;
            // code and message are chosen separately on each line, so the compiler does not catch
            // a mismatched pair.
            exceptions.Add(new ActivityException(FileError.FileAlreadyExist, R.ErrorFileAlreadyExist));
            exceptions.Add(new ActivityException(FileError.FileNotExist, R.ErrorFileNotExist));
            exceptions.Add(new ActivityException(FileError.FolderAlreadyExist, R.ErrorFolderAlreadyExist));
            exceptions.Add(new ActivityException(FileError.FolderNotExist, R.ErrorFolderNotExist));
            exceptions.Add(new ActivityException(FileError.NoFoldersFound, R.ErrorNoFoldersFound));
            exceptions.Add(new ActivityException(FileError.NoFilesFound, R.ErrorNoFilesFound));
            exceptions.Add(new ActivityException(FileError.FileIsNewerThanSource, R.ErrorFileIsNewerThanSource));
            exceptions.Add(new ActivityException(FileError.FileNotExistAtDestination, R.ErrorFileNotExistAtDestination));
            exceptions.Add(new ActivityException(FileError.AccessDenied, R.ErrorAccessDenied));
            exceptions.Add(new ActivityException(FileError.FileIsReadOnly, R.ErrorFileIsReadOnly));
            exceptions.Add(new ActivityException(FileError.FolderIsReadOnly, R.ErrorFolderIsReadOnly));
            exceptions.Add(new ActivityException(FileError.FileIsHidden, R.ErrorFileIsHidden));
            exceptions.Add(new ActivityException(FileError.CouldNotLocateFolder, R.ErrorCouldNotLocateFolder));
            // From here on the resource names do not follow the FileError names (a volume-info
            // message and two split-file messages), so search R by the resource name, not the
            // error name.
            exceptions.Add(new ActivityException(FileError.DriveDoesnotExist, R.ErrorGetVolumeInfoVolumeDoesNotExist));
            exceptions.Add(new ActivityException(FileError.FilePieceSizeisOverFileSize, R.ErrorSplitFilePieceSizeIsOverFileSize));
            exceptions.Add(new ActivityException(FileError.FilePieceSizeisBelowMinumumSize, R.ErrorSplitFilePieceSozeBelowMinimum));
            exceptions.Add(new ActivityException(FileError.FileSystemFailed, R.ErrorFileSystemFailed));
            exceptions.Add(new ActivityException(FileError.CSVtoDataset, R.ErrorCSVtoDataset));
            exceptions.Add(new ActivityException(FileError.HeaderHasNumeric, R.ErrorHeaderHasNumeric));        
        

        }
        public override string CryptPassphrase
        {
            get
            {
                // Skip Crypt for this action.
                return string.Empty;
            }
        }

        /// <summary>
        /// This method decide the order of the Acitiity whick pops up on the cart
        /// </summary>
        protected override Type[] GetActivityOrder()
        {   
            // The position in this array sets each activity's place in the order, so insert a new
            // activity type where it should appear; keeping CopyActivity first matches the
            // DefaultActivity on the class attribute.
            return new Type[] 
            {                 
                typeof(CopyActivity), 
                typeof(MoveActivity), 
                typeof(DeleteActivity), 
                typeof(RenameActivity), 
                typeof(GetActivity), 
                typeof(SetAttributesActivity), 
                typeof(TouchActivity),
                typeof(EmptyActivity),
                typeof(ReadFromFileActivity),
                typeof(WriteToFileActivity),
                typeof(CalculateFileChecksumActivity),
                typeof(GetFileMetaDataActivity),
                typeof(ConcatenateFileActivity),
                typeof(SplitFileActivity),
                typeof(JoinFileActivity),
                typeof(WaitForFileActivity),
                typeof(DatasetToCSVActivity),
                typeof(CSVToDatasetActivity),
                typeof(IfFileExistsActivity),
                typeof(IfFolderExistsActivity),
                typeof(IfCompareFilesActivity),
                typeof(LoopFilesActivity),
                typeof(LoopFileContentActivity),
                typeof(CreateFolderActivity),
                typeof(ChangeFolderActivity),
                typeof(SynchronizeFoldersActivity) 
            };
        }

        /// <summary>
        /// This method will upgrade the legacy Plug-in to Higher version.
        /// </summary>
        /// <param name="strTagline"></param>
        /// <param name="MajorVersion"></param>
        /// <param name="MinorVersion"></param>
        /// <param name="ReleaseVersion"></param>
        /// <returns></returns>
        public override string UpgradeAML(string strTagline, int MajorVersion, int MinorVersion, int ReleaseVersion)
        {
            // Starting from an empty string means a tagline that matches none of the rules comes
            // back empty, not unchanged.
            string upgradeAML = string.Empty;

            // Contains is a plain, case-sensitive substring test on the whole line, so the text
            // ACTIVITY anywhere, even inside a value, stops this rule; MODE="volume" becomes
            // MODE="volume" ACTIVITY="get".
            if (strTagline.Contains("MODE=\"volume\"") && !strTagline.Contains("ACTIVITY"))
            {
                upgradeAML = strTagline.Replace("MODE=\"volume\"", "MODE=\"volume\" ACTIVITY=\"get\"");
            }

            // Each rule reads the original strTagline, not the output of an earlier rule, so when
            // several rules match, the last matching one decides the returned text.
            if (strTagline.Contains("AMSPLITFILE") && !strTagline.Contains("ACTIVITY"))
            {
                // Replace rewrites every occurrence of DESTINATION in the line, so
                // DESTINATION="out" becomes DEST="out", and any value containing that word changes
                // too.
                upgradeAML = strTagline.Replace("DESTINATION", "DEST");
            }


            // StartsWith needs the line to begin exactly with <AMFILECOPY, with no leading space.
            // Only a copy tag that has SUBFOLDERS="YES" and no KEEPFOLDERSTRUCT attribute of any
            // value gets KEEPFOLDERSTRUCT="YES" inserted after it.
            if (strTagline.StartsWith("<AMFILECOPY") && strTagline.Contains("SUBFOLDERS=\"YES\""))
            {
                if (!strTagline.Contains("KEEPFOLDERSTRUCT"))
                {
                    upgradeAML = strTagline.Replace("SUBFOLDERS=\"YES\"", "SUBFOLDERS=\"YES\" KEEPFOLDERSTRUCT=\"YES\"");
                }
            }

            return upgradeAML;
        }

    }
}

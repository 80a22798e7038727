/*
 * Declares the compression action. Its metadata and Action attributes tie it to resource strings,
 * a help id and a license id, and name CompressActivity as the default activity. It overrides
 * three ActionInfo members: one lists the exceptions the action can report, one supplies a
 * passphrase value and one gives the order of its two activities.
 */
using System;
using System.Collections.Generic;
using BelveNex.Plugins.File.Activities.Compression;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Actions
{
    [ActionMetadata(
         ResourceClass = typeof(R),
         HelpId = 1001550,
         TitleResource = "ActionTitleCompression",
         DescriptionResource = "ActionDescriptionCompression1",
         KeywordsResource = "KeywordsCompression",
         LicenseId = "F67A6317-9EB3-4DCE-98F5-107D4D91317D")]
    [Action(
        Tag = "amcompression",
        DefaultActivity = typeof(CompressActivity))]
    public class CompressionAction : ActionInfo
    {
        /// <summary>
        /// Adds to the caller's list rather than replacing it, so any entries already there stay,
        /// followed by every exception this action may report.
        /// </summary>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // Runs first so the base class's entries come before the compression-specific ones.
            base.DeclareExceptions(exceptions);

            exceptions.Add(new ActionNotSupportedException());
            exceptions.Add(new MissingRequiredParameterException());
            exceptions.Add(new VariableNotFoundException());
            exceptions.Add(new VariableUpdateException());
            // Each ActivityException pairs a CompErrors code with its resource message, so a code
            // and its text are always added together; keep the two matched when adding a new pair.
            exceptions.Add(new ActivityException(CompErrors.ActionNotSupported, R.ErrorActionNotSupported));
            exceptions.Add(new ActivityException(CompErrors.ArchiveIsBusy, R.ErrorArchiveIsBusy));
            exceptions.Add(new ActivityException(CompErrors.ArchiveNotExist, R.ErrorArchiveNotExist));
            exceptions.Add(new ActivityException(CompErrors.CouldNotExtractFile, R.ErrorCouldNotExtractFile));
            exceptions.Add(new ActivityException(CompErrors.CouldNotOpenArchive, R.ErrorCouldNotOpenArchive));
            exceptions.Add(new ActivityException(CompErrors.CouldNotReadArchive, R.ErrorCouldNotReadArchive));
            exceptions.Add(new ActivityException(CompErrors.DirectoryNotExist, R.ErrorDirectoryNotExist));
            exceptions.Add(new ActivityException(CompErrors.FileNotFound, R.ErrorFileNotFound));
            exceptions.Add(new ActivityException(CompErrors.InvalidArchive, R.ErrorInvalidArchive));
            exceptions.Add(new ActivityException(CompErrors.InvalidCompression, R.ErrorInvalidCompression));
            exceptions.Add(new ActivityException(CompErrors.InvalidPassword, R.ErrorInvalidPassword));
            exceptions.Add(new ActivityException(CompErrors.NoFileDecompressed, R.ErrorNoFileDecompressed));
            exceptions.Add(new ActivityException(CompErrors.AccessDenied, R.ErrorAccessDenied));
            exceptions.Add(new ActivityException(CompErrors.FileAlreadyExists, R.ErrorFileAlreadyExist));
        }

        public override string CryptPassphrase
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Lists compress before decompress, and builds a new array on each call, so a caller that
        /// changes the array does not affect later calls.
        /// </summary>
        protected override Type[] GetActivityOrder()
        {
            return new Type[]{
                typeof(CompressActivity),
                typeof(DecompressActivity)
            };
        }
    }
}

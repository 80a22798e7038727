/*
 * Declares the errors the decompress activity can raise and builds its one-line step description
 * from a DecompressBinder. DeclareExceptions keeps the base list and appends fourteen compression
 * errors, each pairing a CompErrors code with a message resource. DescribeStep formats the archive
 * and destination into the caller's builder, then appends option phrases from
 * GetFileOptionsVisualDescription.
 */
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.Compression;
using BelveNex.Resources.Plugins.File;
using System.Collections.Generic;
using System.Text;
using CommonR = BelveNex.Resources.Plugins.Common.R;

namespace BelveNex.Plugins.File.Activities.Compression
{
    /// <summary>
    /// The resource keys are plain strings looked up in the class named by ResourceClass, so
    /// renaming an entry in R is not caught at compile time.
    /// </summary>
    [ActivityMetadata(LabelResource = "ActivityLabelCompressionDecompress",
        TitleResource = "ActivityTitleCompressionDecompress",
        KeywordsResource = "KeywordsCompressionDecompress",
        CategoryResource = "CategoryCompression",
        HelpId = 1001552,
        ResourceClass=typeof(R))]

    [LegacyActivity(ActionTag = "AMDECOMPRESS")]
    [Activity(Id = "decompress",
        BelongsTo = typeof(CompressionAction),
        BinderType = typeof(DecompressBinder))]

    public class DecompressActivity : ActivityInfo
    {
        /// <summary>
        /// Defines possibel exceptions thrown by Decompress Activity
        /// </summary>
        /// <param name="exceptions"></param>
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
            // The base entries are added first, so the compression errors follow whatever the base
            // class declares.
            base.DeclareExceptions(exceptions);
            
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

        public override void DescribeStep(DescribeStepArgs args)
        {
            // The binder must be a DecompressBinder, because the `as` cast leaves binder null for
            // any other type.
            DecompressBinder binder = args.Binder as DecompressBinder;

            StringBuilder sb = args.Builder;

            // The archive path is format argument 0 and the destination is argument 1, so the
            // resource text decides where each one appears.
            sb.AppendFormat(R.ActivitySDCompressionDecompress, binder.ArchiveFile, binder.Destination);

            // No separator is inserted before the option phrases, so any spacing has to come from
            // the resource texts. If no option is set, nothing is added.
            sb.Append(GetFileOptionsVisualDescription(binder));

        }

        /// <summary>
        /// Visual Description of File Options
        /// </summary>
        /// <param name="binder"></param>
        /// <returns></returns>
        private string GetFileOptionsVisualDescription(DecompressBinder binder)
        {
            // Each enabled option adds its phrase in a fixed order: preserve folder, overwrite,
            // exclude mask. A null or empty mask adds nothing. For example,
            // PreserveFolderStructure true, OverwriteIfExist false and ExcludeMask "*.tmp" give
            // the preserve-folder text followed by the exclude-mask text with "*.tmp" filled in.
            StringBuilder builder = new StringBuilder();

            if (binder.PreserveFolderStructure)
            {
                builder.Append(CommonR.PreserverFolder);
            }

            if (binder.OverwriteIfExist)
            {
                builder.Append(CommonR.Overwrite);
            }

            if (!string.IsNullOrEmpty(binder.ExcludeMask))
            {
                builder.Append(string.Format(CommonR.ExcludeMask, binder.ExcludeMask));
            }

            return builder.ToString();
        }
    }
}

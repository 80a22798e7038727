/*
 * Describes the compress step of the compression action in readable text. DescribeStep reads the
 * CompressBinder settings and looks up the archive type's configuration, which decides whether a
 * compression level is mentioned. It then appends the file-option phrases built by
 * GetFileOptionsVisualDescription and the attribute text from the binder.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BelveNex.Common.ComponentModel;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Constructs;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Binders.Compression;
using CommonR = BelveNex.Resources.Plugins.Common.R;

namespace BelveNex.Plugins.File.Activities.Compression
{
    /// <summary>
    /// Binds this activity to CompressionAction and CompressBinder; LegacyActivity maps it to the
    /// "AMCOMPRESS" tag.
    /// </summary>
    [Activity(
        Id = "compress",
        BelongsTo = typeof(Actions.CompressionAction),
        BinderType = typeof(CompressBinder))]
    [ActivityMetadata(
         LabelResource = "ActivityLabelCompressionCompress",
         TitleResource = "ActivityTitleCompressionCompress",
         KeywordsResource = "KeywordsCompressionCompress",
         CategoryResource = "CategoryCompression",
         HelpId = 1001551,
         ResourceClass = typeof(R))]
    [LegacyActivity(ActionTag = "AMCOMPRESS")]
    public class CompressActivity : ActivityInfo
    {
        public override void DeclareExceptions(IList<BelveNexException> exceptions)
        {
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

        /// <summary>
        /// Clears the builder first, so the description replaces any earlier text.
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var b = (CompressBinder)args.Binder;
            var sb = args.Builder;

            FormatInfo fi = new FormatInfo();
            // The archive type's configuration decides below whether a compression level is
            // described.
            TypeConfig tc = fi.dic[b.Type];

            sb.Clear();
            sb.AppendFormat(R.ActivitySDCompressionCompress, b.Source, b.ArchiveFile, b.Type);
            if (tc.bcomplvl)
            {
                Int32 level;
                // If the level string does not parse, TryParse leaves level at 0, so the
                // comparison uses 0.
                Int32.TryParse(b.Compressionlvl, out level);
                // A level equal to the type's minimum is described as no compression. Any other
                // level is shown using the binder's original string.
                if (level == tc.minlvl)
                {
                    sb.Append(" Use no compression.");
                }
                else
                {
                    const string sentence = " Use level {0} compression.";
                    sb.AppendFormat(sentence, b.Compressionlvl);
                }
            }
            sb.Append(GetFileOptionsVisualDescription(b));
            sb.Append(b.AttributesBinder.GetVisualDescription());
        }
        /// <summary>
        /// Concatenates resource phrases for each enabled option, with no separators added here; it
        /// returns an empty string when no option is set.
        /// </summary>
        private string GetFileOptionsVisualDescription(CompressBinder binder)
        {
            StringBuilder fileOption = new StringBuilder();

            // Preserving the folder structure is mentioned only when subfolders are included.
            if (binder.IncludeSubFolders)
            {
                fileOption.Append(CommonR.IncludeSubFolder);
                if (binder.PreserveFolderStructure) { fileOption.Append(CommonR.PreserverFolder); }
            }
            // The "only if newer" phrase appears only together with overwrite.
            if (binder.OverwriteIfExist)
            {
                fileOption.Append(CommonR.Overwrite);
                if (binder.OverwriteNewer) { fileOption.Append(CommonR.OnlyIfNew); }
            }
            if (binder.ResetArchiveFlag)
            {
                fileOption.Append(CommonR.ResetArchieve);
            }
            if (!String.IsNullOrEmpty(binder.ExcludeMask))
            {
                fileOption.Append(String.Format(CommonR.ExcludeMask,binder.ExcludeMask));
            }
            // The date limits are described through each value's own GetVisualDescription and
            // added only when the matching Has flag is set.
            if (binder.HasIfNewerThan) fileOption.Append(String.Format(CommonR.OnlyIfNewerThan, binder.IfNewerThan.GetVisualDescription()));
            if (binder.HasIfOlderThan) fileOption.Append(String.Format(CommonR.OnlyIfOlderThan, binder.IfOlderThan.GetVisualDescription()));
            return fileOption.ToString();
        }
    }
}

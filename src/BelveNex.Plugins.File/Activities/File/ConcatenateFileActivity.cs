/*
 * Describes a file-concatenation step. It appends, in this order, the two inputs and the output
 * file, an optional overwrite note, the output encoding, the file-selection filters and the
 * attribute filters from the binder's AttributesBinder. All text goes to the builder supplied by
 * the caller.
 */
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using System.Text;
using CommonR = BelveNex.Resources.Plugins.Common.R;

namespace BelveNex.Plugins.File.Activities.File
{
    [ActivityMetadata(
        ResourceClass = typeof(R),
        LabelResource = "ActivityLabelConcatenateFile", 
        TitleResource = "ActivityTitleConcatenateFile", 
        CategoryResource = "CategoryFile", 
        KeywordsResource = "KeywordsFileSystemConcatenateFiles",
        HelpId = 1002803 
    )]
    [LegacyActivity(ActionTag="AMCONCATENATEFILE")]
    [Activity(
        Id = "concatenate_files",
        BelongsTo = typeof(FileAction),
        BinderType = typeof(ConcatenateFileBinder)
    )]
    public class ConcatenateFileActivity : ActivityInfo
    {

        public override void DescribeStep(DescribeStepArgs args)
        {
            // This is a direct cast, so a binder of another type throws InvalidCastException here.
            ConcatenateFileBinder binder = (ConcatenateFileBinder)args.Binder;

            args.Builder.AppendFormat(R.ActivitySDConcatenateFile,binder.FileA,binder.FileB,binder.ConcatenatedFile);
            // The overwrite phrase takes no format arguments and is added only when OverwriteFile
            // is set.
            if (binder.OverwriteFile)
            {
                args.Builder.Append(R.ActivitySDFileOverwrite);
            }
            // The encoding phrase is written for every encoding value.
            args.Builder.AppendFormat(R.ActivitySDConcatenatedFileEncoding, binder.FileEncoding);
            args.Builder.Append(GetFileOptionsVisualDescription(binder));
            // AttributesBinder is dereferenced without a check, so the binder must supply one.
            args.Builder.Append(binder.AttributesBinder.GetVisualDescription());
        }

        private string GetFileOptionsVisualDescription(ConcatenateFileBinder binder)
        {
            StringBuilder builder = new StringBuilder();

            // The subfolder, exclude-mask and date filters are checked independently. For example,
            // IncludeSubFolders true with only HasIfOlderThan set gives the subfolder text
            // followed by the older-than text.
            if (binder.IncludeSubFolders)
            {
                builder.Append(CommonR.IncludeSubFolder);
            }

            if (!string.IsNullOrEmpty(binder.ExcludeMask))
            {
                builder.Append(string.Format(CommonR.ExcludeMask, binder.ExcludeMask));
            }

            // The Has flags gate the date values, so IfNewerThan and IfOlderThan are read only
            // when their flag is true.
            if (binder.HasIfNewerThan)
            {
                builder.Append(string.Format(CommonR.OnlyIfNewerThan, binder.IfNewerThan.GetVisualDescription()));
            }
            if (binder.HasIfOlderThan)
            {
                builder.Append(string.Format(CommonR.OnlyIfOlderThan, binder.IfOlderThan.GetVisualDescription()));
            }

            return builder.ToString();
        }

    }
}

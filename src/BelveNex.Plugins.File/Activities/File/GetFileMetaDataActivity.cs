/*
 * Builds the step description for reading file metadata into a dataset. The file and the result
 * dataset go through one resource format, then the file-selection options follow, then the
 * attribute filters. GetFileOptionsVisualDescription turns binder flags into phrases and returns
 * an empty string when none apply.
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
        LabelResource = "ActivityLabelFileGetMetaData", 
        TitleResource = "ActivityTitleFileGetMetaData", 
        CategoryResource = "CategoryFile", 
        KeywordsResource = "KeywordsFileSystemGetMetaDataInfo",
        HelpId = 1002810 
    )]
    [Activity(
        Id = "get_metadata",
        BelongsTo = typeof(FileAction),
        BinderType = typeof(GetFileMetadataBinder)
    )]

    public class GetFileMetaDataActivity : ActivityInfo
    {
        /// <summary>
        /// DESCRIBE STEP
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            // This is a direct cast, so any other binder type throws InvalidCastException.
            GetFileMetadataBinder binder = (GetFileMetadataBinder)args.Binder;

            // File is format argument 0 and ResultDataset is argument 1 of the resource text.
            args.Builder.AppendFormat(R.ActivitySDFileGetFileMetaData,
                                      binder.File, binder.ResultDataset);
            args.Builder.Append(GetFileOptionsVisualDescription(binder));

            // The attribute filter text comes from the binder's AttributesBinder and always
            // follows the option phrases.
            args.Builder.Append(binder.AttributesBinder.GetVisualDescription());
        }

        private string GetFileOptionsVisualDescription(GetFileMetadataBinder binder)
        {
            // Phrases are added in the order subfolders, match case, exclude mask, newer-than,
            // older-than, and each check is independent.
            StringBuilder builder = new StringBuilder();

            if (binder.IncludeSubFolders)
            {
                builder.Append(CommonR.IncludeSubFolder);
            }

            if (binder.MatchCase)
            {
                builder.Append(CommonR.MatchCase);
            }

            if (!string.IsNullOrEmpty(binder.ExcludeMask))
            {
                builder.Append(string.Format(CommonR.ExcludeMask, binder.ExcludeMask));
            }


            // The date limits are read only when HasIfNewerThan or HasIfOlderThan is set. When
            // both are set, both phrases appear, newer-than first.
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

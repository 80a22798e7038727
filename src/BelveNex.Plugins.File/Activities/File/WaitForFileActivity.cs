/*
 * Describes the wait-for-file step. One resource template takes the file and a mode phrase for
 * exists, not exists or changed. Optional result variable and dataset phrases follow, and finally
 * the selection-option phrases and the attribute filters. GetFileOptionsVisualDescription builds
 * the option phrases from five independent binder settings and returns an empty string when none
 * apply.
 */
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using System.Text;
using CommonR = BelveNex.Resources.Plugins.Common.R;

namespace BelveNex.Plugins.File.Activities.File
{
    /// <summary>
    /// Activities Information
    /// </summary>
    [ActivityMetadata(
        ResourceClass = typeof(R),
        LabelResource = "ActivityLabelFileWaitForFile", 
        TitleResource = "ActivityTitleFileWaitForFile", 
        CategoryResource = "CategoryFile", 
        KeywordsResource = "KeywordsFileSystemWaitForFile",
        HelpId = 1006302 
    )]
    [LegacyActivity(ActionTag = "amwaitforfile")]
    [Activity(
        Id = "wait_for_file",
        BinderType = typeof(WaitForFileBinder)
    )]
    public class WaitForFileActivity : ActivityInfo
    {
        /// <summary>
        /// Describe Step for Activity level
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            // This is a direct cast, so a binder of another type throws InvalidCastException.
            WaitForFileBinder binder = (WaitForFileBinder)args.Binder;
            // Only the second format argument changes between branches. Exist and NotExist have
            // their own phrases, and every other Mode value gets the change phrase.
            if (binder.Mode == WaitForFileMode.Exist)
                args.Builder.AppendFormat(R.ActivitySDFileWaitForFile, binder.File, R.ActivitySDFileWaitForFile_Exist);
            else if (binder.Mode == WaitForFileMode.NotExist)
                args.Builder.AppendFormat(R.ActivitySDFileWaitForFile, binder.File, R.ActivitySDFileWaitForFile_NotExist);
            else
                args.Builder.AppendFormat(R.ActivitySDFileWaitForFile, binder.File, R.ActivitySDFileWaitForFile_Change);

            // The variable and the dataset are independent, so both phrases are added when both
            // names are non-empty.
            if (!string.IsNullOrEmpty(binder.ResultVariable))
                args.Builder.AppendFormat(R.ActivitySDFileWaitForFile_Variable, binder.ResultVariable);

            // The dataset phrase reuses the if-file-exists resource text, so editing that resource
            // changes both descriptions.
            if (!string.IsNullOrEmpty(binder.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDIfFileExists_ResultDataset, binder.ResultDataset);

            args.Builder.Append(GetFileOptionsVisualDescription(binder));
            args.Builder.Append(binder.AttributesBinder.GetVisualDescription());
        }

        /// <summary>
        /// Visual Description of File Options
        /// </summary>
        /// <param name="binder"></param>
        /// <returns></returns>
        private string GetFileOptionsVisualDescription(WaitForFileBinder binder)
        {
            StringBuilder builder = new StringBuilder();

            // For example, IncludeSubFolders true and ExcludeMask "*.log", with everything else
            // off, give the subfolder text followed by the exclude-mask text with "*.log" filled
            // in.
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

            // Each date limit is read only when its Has flag is set. When both are set, the
            // newer-than phrase comes first.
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

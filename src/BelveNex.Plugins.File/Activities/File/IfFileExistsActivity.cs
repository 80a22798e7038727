/*
 * Describes the if-file-exists branch step. DescribeStep picks one of four sentences from the
 * binder's Mode, optionally adds the result dataset, then appends the selection-option phrases and
 * the attribute filters. GetFileOptionsVisualDescription builds the option phrases from
 * independent flags and returns an empty string when none are set.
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
        LabelResource = "ActivityLabelIfFileExists", 
        TitleResource = "ActivityTitleIfFileExists", 
        CategoryResource = "CategoryIf", 
        KeywordsResource = "KeywordsFileSystemIfFileExists",
        HelpId = 1003106 
    )]

    [Activity(
        Id = "file_exist",
        BinderType = typeof(IfFileExistsBinder),
        Type = ActivityType.Branch
    )]
    public class IfFileExistsActivity : ActivityInfo
    {
        /// <summary>
        /// DESCRIBE STEP
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            // This is a direct cast, so a binder of any other type throws InvalidCastException.
            IfFileExistsBinder binder = (IfFileExistsBinder)args.Binder;

            // The chain tests Exist, NotExist and Accessible in turn, and any other Mode value
            // falls through to the not-accessible sentence. Each sentence takes the file as its
            // only argument.
            if (binder.Mode == FileExistMode.Exist)
                args.Builder.AppendFormat(R.ActivitySDIfFileExists, binder.File);
            else if (binder.Mode == FileExistMode.NotExist)
                args.Builder.AppendFormat(R.ActivitySDIfFileNotExists, binder.File);
            else if (binder.Mode == FileExistMode.Accessible)
                args.Builder.AppendFormat(R.ActivitySDIfFileAccessible, binder.File);
            else
                args.Builder.AppendFormat(R.ActivitySDIfFileNotAccessible, binder.File);

            // The dataset phrase is added only when ResultDataset is non-empty. A null or empty
            // name adds nothing.
            if (!string.IsNullOrEmpty(binder.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDIfFileExists_ResultDataset, binder.ResultDataset);

            // The option phrases come before the attribute filters, and neither adds a separator
            // of its own.
            args.Builder.Append(GetFileOptionsVisualDescription(binder));
            args.Builder.Append(binder.AttributesBinder.GetVisualDescription());
        }

        /// <summary>
        /// Visual Description of File Options
        /// </summary>
        /// <param name="binder"></param>
        /// <returns></returns>
        private string GetFileOptionsVisualDescription(IfFileExistsBinder binder)
        {
            StringBuilder builder = new StringBuilder();

            // For example, MatchCase true and ExcludeMask "*.bak", with everything else off,
            // produce the match-case text followed by the exclude-mask text with "*.bak" inserted.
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

            // Each date limit is read only when its Has flag is true, and newer-than always comes
            // before older-than.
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

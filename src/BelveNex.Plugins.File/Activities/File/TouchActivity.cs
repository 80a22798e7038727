/*
 * Produces the text description of a touch step by appending resource strings to args.Builder.
 * DescribeStep adds, in order, the file or folder target, which part of the timestamp is touched,
 * each timestamp that is set, the read-only handling, then filter options and attribute filters.
 * Unlike the rename description, it adds options and attributes for folders too.
 */
using System.Text;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using CommonR = BelveNex.Resources.Plugins.Common.R;

namespace BelveNex.Plugins.File.Activities.File
{
    [Activity(Id = "touch", BelongsTo = typeof(FileAction), BinderType = typeof(TouchBinder))]
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelFileTouch", TitleResource = "ActivityTitleFileTouch", KeywordsResource = "KeywordsFileSystemTouchFiles", HelpId = 1002819)]
    [LegacyActivity(ActionTag = "AMTOUCHFILE")]
    public class TouchActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (TouchBinder)args.Binder;

            if (binder.FileMode == FileModeOperation.File)
                args.Builder.AppendFormat(R.ActivitySDFileTouch, binder.Source);
            else
                args.Builder.AppendFormat(R.ActivitySDFolderTouch, binder.Source);

            // Both and Date are tested explicitly. Any other TouchType value, not only a time-only
            // one, falls through to the time-only sentence.
            if (binder.TouchType == TouchFileTypes.Both)
                args.Builder.Append(R.ActivitySDFileTouchDateAndTime);
            else if (binder.TouchType == TouchFileTypes.Date)
                args.Builder.Append(R.ActivitySDFileTouchOnlyDate);
            else
                args.Builder.Append(R.ActivitySDFileTouchOnlyTime);

            // Each of the three timestamps is reported only when its Has flag is set, so none,
            // some or all may appear, in creation, access, write order.
            if (binder.HasCreationTime)
            {
                args.Builder.AppendFormat(R.ActivitySDFileTouchGetCreationTime, binder.CreationTime.GetVisualDescription());
            }

            if (binder.HasLastAccessedTime)
            {
                args.Builder.AppendFormat(R.ActivitySDFileTouchGetLastAccessTime, binder.LastAccessedTime.GetVisualDescription());
            }

            if (binder.HasLastWriteTime)
            {
                args.Builder.AppendFormat(R.ActivitySDFileTouchGetLastWriteTime, binder.LastWriteTime.GetVisualDescription());
            }

            // Skip and Touch are tested explicitly; every other ReadOnlyOption value yields the
            // error-on-read-only sentence.
            if (binder.ReadOnlyOption == ReadOnlyOptions.Skip)
                args.Builder.Append(R.ActivitySDFileTouchSkipReadOnly);
            else if (binder.ReadOnlyOption == ReadOnlyOptions.Touch)
                args.Builder.Append(R.ActivitySDFileTouchReadOnlyFiles);
            else
                args.Builder.Append(R.ActivitySDFileErrorOnReadOnly);

            args.Builder.Append(GetFileOptionsVisualDescription(binder));
            args.Builder.Append(binder.AttributesBinder.GetVisualDescription());
        }

        /// <summary>
        /// Uses the same fragment order as the get description (subfolders, exclude mask,
        /// newer-than, older-than) and returns an empty string when none apply.
        /// </summary>
        private string GetFileOptionsVisualDescription(TouchBinder binder)
        {
            var sb = new StringBuilder();
            if (binder.IncludeSubFolders)
            {
                sb.Append(CommonR.IncludeSubFolder);
            }

            if (!string.IsNullOrEmpty(binder.ExcludeMask))
            {
                sb.Append(string.Format(CommonR.ExcludeMask, binder.ExcludeMask));
            }

            if (binder.HasIfNewerThan)
            {
                sb.Append(string.Format(CommonR.OnlyIfNewerThan, binder.IfNewerThan.GetVisualDescription()));
            }

            if (binder.HasIfOlderThan)
            {
                sb.Append(string.Format(CommonR.OnlyIfOlderThan, binder.IfOlderThan.GetVisualDescription()));
            }

            return sb.ToString();
        }
    }
}

/*
 * Builds the readable description of a file "get" step by appending formatted resource strings to
 * args.Builder. DescribeStep takes one of two paths. A volume request yields a single sentence. A
 * file or folder request gathers variable and dataset sentences, a size note, filter options and
 * attribute filters, in that order. GetFileOptionsVisualDescription assembles the filter fragments
 * into one string for DescribeStep to append.
 */
using System.Text;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using CommonR = BelveNex.Resources.Plugins.Common.R;

namespace BelveNex.Plugins.File.Activities.File
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelFileGet", TitleResource = "ActivityTitleFileGet", KeywordsResource = "KeywordsFileSystemGetInfo", HelpId = 1002811)]
    [LegacyActivity(ActionTag = "AMGETFILEINFO")]
    [Activity(Id = "get", BelongsTo = typeof(FileAction), BinderType = typeof(GetBinder))]
    public class GetActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            // The cast throws InvalidCastException for any binder other than GetBinder, which is
            // the type the Activity attribute registers.
            var binder = (GetBinder)args.Binder;

            if (binder.InfoType == GetInfoType.Volume)
            {
                // A non-blank dataset name selects the all-volumes sentence and leaves VolumeInfo,
                // VolumeName and ResultVariable unused. Volume requests never reach the option and
                // attribute text.
                if (!string.IsNullOrWhiteSpace(binder.ResultDataset))
                    args.Builder.AppendFormat(R.ActivitySDFileGetVolumeInfoAllVolumes, binder.ResultDataset);
                else
                    args.Builder.AppendFormat(R.ActivitySDFileGetVolumeInfo, binder.VolumeInfo, binder.VolumeName, binder.ResultVariable);
            }
            else
            {
                // The variable and dataset checks are independent. With both names set, the
                // variable sentence and its property note come first, then the dataset sentence.
                if (!string.IsNullOrWhiteSpace(binder.ResultVariable))
                {
                    if (binder.InfoType == GetInfoType.File)
                    {
                        args.Builder.AppendFormat(R.ActivitySDFileGetInfoIntoVariableOnly, binder.Source, binder.ResultVariable);
                    }
                    else
                    {
                        args.Builder.AppendFormat(R.ActivitySDFolderGetInfoIntoVariableOnly, binder.Source, binder.ResultVariable);
                    }

                    args.Builder.AppendFormat(R.ActivitySDFileGetProperty, binder.FileProperty);
                }

                if (!string.IsNullOrWhiteSpace(binder.ResultDataset))
                {
                    if (binder.InfoType == GetInfoType.File)
                        args.Builder.AppendFormat(R.ActivitySDFileGetInfoIntoDatasetOnly, binder.Source, binder.ResultDataset);
                    else
                        args.Builder.AppendFormat(R.ActivitySDFileGetInfoIntoDatasetOnly, binder.Source, binder.ResultDataset);
                }

                if (binder.CalculateSize)
                    args.Builder.Append(R.ActivitySDGetInfoCalculateSize);

                args.Builder.Append(GetFileOptionsVisualDescription(binder));
                args.Builder.Append(binder.AttributesBinder.GetVisualDescription());
            }
        }

        /// <summary>
        /// Appends fragments in a fixed order (subfolders, exclude mask, newer-than, older-than)
        /// and returns an empty string when none apply. The mask test is IsNullOrEmpty, so a
        /// whitespace-only mask still yields a fragment.
        /// </summary>
        private string GetFileOptionsVisualDescription(GetBinder binder)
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

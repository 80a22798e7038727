/*
 * Describes a rename step by appending resource-based sentences to args.Builder. DescribeStep
 * picks a file or folder sentence from FileMode and adds a dataset sentence when a dataset is
 * named. Only in file mode does it then append filter options and attribute filters.
 * GetFileOptionsVisualDescription builds the option text with nested checks, so sub-options appear
 * only under their parent flag.
 */
using System.Text;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using CommonR = BelveNex.Resources.Plugins.Common.R;

namespace BelveNex.Plugins.File.Activities.File
{
    [ActivityMetadata(ResourceClass = typeof(R), LabelResource = "ActivityLabelFileRename", TitleResource = "ActivityTitleFileRename", KeywordsResource = "KeywordsFileSystemRenameFiles", HelpId = 1002815)]
    [Activity(Id = "rename", BelongsTo = typeof(FileAction), BinderType = typeof(RenameBinder))]
    public class RenameActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            var binder = (RenameBinder)args.Binder;

            if (binder.FileMode == FileModeOperation.File)
                args.Builder.AppendFormat(R.ActivitySDFileRename, binder.Source, binder.Destination);
            else
                args.Builder.AppendFormat(R.ActivitySDFolderRename, binder.Source, binder.Destination);

            // FileMode itself is passed as the second format argument, so the enum's name text,
            // "File" or "Folder", fills that placeholder.
            if (!string.IsNullOrWhiteSpace(binder.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDFileCreateDataset, binder.ResultDataset, binder.FileMode);

            // Folder renames skip the options and attribute text entirely, even when those binder
            // values are set.
            if (binder.FileMode == FileModeOperation.File)
            {
                args.Builder.Append(GetFileOptionsVisualDescription(binder));
                args.Builder.Append(binder.AttributesBinder.GetVisualDescription());
            }

        }

        private string GetFileOptionsVisualDescription(RenameBinder binder)
        {
            var sb = new StringBuilder();
            if (binder.IncludeSubFolders)
            {
                sb.Append(CommonR.IncludeSubFolder);
                // PreserveFolderStructure is reported only when IncludeSubFolders is on; set
                // alone, it adds nothing.
                if (binder.PreserveFolderStructure)
                {
                    sb.Append(CommonR.PreserverFolder);
                }
            }

            if (binder.OverwriteIfExist)
            {
                sb.Append(CommonR.Overwrite);
                // The four overwrite qualifiers are read only when OverwriteIfExist is set. Each
                // appends independently after the Overwrite fragment.
                if (binder.OverwriteIfAtDestination)
                {
                    sb.Append(CommonR.OnlyIfExistAtDest);
                }

                if (binder.OverwriteNewer)
                {
                    sb.Append(CommonR.OnlyIfNew);
                }

                if (binder.OverwriteReadOnly)
                {
                    sb.Append(CommonR.OverwriteReadOnly);
                }

                if (binder.OverwriteHidden)
                {
                    sb.Append(CommonR.OnlyIfHidden);
                }
            }

            // ResetArchiveFlag and the later filters sit outside the overwrite block, so they
            // appear whatever the overwrite settings are.
            if (binder.ResetArchiveFlag)
            {
                sb.Append(CommonR.ResetArchieve);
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

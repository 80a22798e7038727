/*
 * Builds the step description text for the copy, move and delete activities; the classes only read
 * their binder and write text, and perform no file operation. DescribeStep casts args.Binder to
 * the activity's own binder type and appends a main sentence chosen by FileMode, then an optional
 * result-dataset clause. It then adds the option fragments from GetFileOptionsVisualDescription
 * and finally the attribute filter text from AttributesBinder. All fragments go into the same
 * args.Builder in that order. Copy and move share the same option rules; delete reports only
 * subfolders, the exclude mask and the date filters.
 */
using BelveNex.Plugins.File.Activities.File;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using System.Text;
using R = BelveNex.Resources.Plugins.File.R;

namespace BelveNex.Plugins.File.Activities.File
{
    using Common = BelveNex.Resources.Plugins.Common;
    /// <summary>
    /// Copies the file Action
    /// </summary>
    [LegacyActivity(ActionTag = "AMFILECOPY")]
    [Activity(Id = "copy",
        BelongsTo = typeof(FileAction),
        BinderType = typeof(CopyBinder))]
    [ActivityMetadata(ResourceClass = typeof(R),                       
                      LabelResource = "ActivityLabelFileCopy",
                      TitleResource = "ActivityTitleFileCopy",
                      KeywordsResource = "KeywordsFileSystemCopyFiles",
                      HelpId = 1002804)]
    
    public class CopyActivity : ActivityInfo
    {
        /// <summary>
        /// Override the DescribeSTep method to describe steps based on Binders.
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            // The direct cast throws InvalidCastException if args.Binder is not a CopyBinder, the
            // type named as BinderType on the class attribute.
            CopyBinder binder = (CopyBinder)args.Binder;
            // Any FileMode other than File is described with the folder sentence, so the else
            // branch covers every non-file mode.
            if (binder.FileMode == FileModeOperation.File)
                args.Builder.AppendFormat(R.ActivitySDFileCopy, binder.Source, binder.Destination);
            else
                args.Builder.AppendFormat(R.ActivitySDFolderCopy, binder.Source, binder.Destination);

            // IsNullOrWhiteSpace means a dataset name made only of spaces adds no clause; FileMode
            // fills the second format argument.
            if (!string.IsNullOrWhiteSpace(binder.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDFileCreateDataset, binder.ResultDataset, binder.FileMode);

            // Fragments are appended with no separator, so spacing and punctuation between clauses
            // must come from the resource strings themselves.
            args.Builder.Append(GetFileOptionsVisualDescription(binder));
            args.Builder.Append(binder.AttributesBinder.GetVisualDescription());
        }
        /// <summary>
        /// Method to General the Descriptions of the activities Performed
        /// </summary>
        /// <param name="binder"></param>
        /// <returns></returns>
        private string GetFileOptionsVisualDescription(CopyBinder binder)
        {
            // Fragments are added in a fixed order: subfolders, the overwrite group, archive
            // reset, exclude mask, newer-than, older-than.
            var options = new StringBuilder();
            if (binder.IncludeSubFolders)
            {
                options.Append(Common.R.IncludeSubFolder);
                // PreserveFolderStructure is reported only under IncludeSubFolders; with
                // subfolders off it is ignored even when set.
                if (binder.PreserveFolderStructure)
                {
                    options.Append(Common.R.PreserverFolder);
                }
            }
            // The four overwrite qualifiers are nested and appear only when OverwriteIfExist is
            // true. Example: OverwriteIfExist false with OverwriteNewer true adds nothing;
            // OverwriteIfExist, OverwriteNewer and OverwriteHidden all true add Overwrite, then
            // OnlyIfNew, then OnlyIfHidden.
            if (binder.OverwriteIfExist)
            {
                options.Append(Common.R.Overwrite);  
                if (binder.OverwriteIfAtDestination)
                {
                    options.Append(Common.R.OnlyIfExistAtDest);
                }
                if (binder.OverwriteNewer)
                {
                    options.Append(Common.R.OnlyIfNew);
                }
                if (binder.OverwriteReadOnly)
                {
                    options.Append(Common.R.OverwriteReadOnly);
                }
                if (binder.OverwriteHidden)
                {
                    options.Append(Common.R.OnlyIfHidden);
                }
            }

            if (binder.ResetArchiveFlag)
            {
                options.Append(Common.R.ResetArchieve);
            }
            // Unlike the dataset check this uses IsNullOrEmpty, so a mask of only spaces is still
            // shown; the mask is the single format argument of the ExcludeMask resource.
            if (!string.IsNullOrEmpty(binder.ExcludeMask))
            {
                options.Append(string.Format(Common.R.ExcludeMask, binder.ExcludeMask));
            }            
            // Each date filter is checked on its own, so with both flags set the newer-than and
            // the older-than clauses both appear; the date text comes from the filter's own
            // GetVisualDescription.
            if (binder.HasIfNewerThan)
            {
                options.Append(string.Format(Common.R.OnlyIfNewerThan, binder.IfNewerThan.GetVisualDescription()));
            }
            if (binder.HasIfOlderThan)
            {
                options.Append(string.Format(Common.R.OnlyIfOlderThan, binder.IfOlderThan.GetVisualDescription()));
            }
            return options.ToString();
        }
    }

    /// <summary>
    /// This is the Move Activity which will move file from source to destination
    /// </summary>
    [LegacyActivity(ActionTag = "AMFILEMOVE")]
    [ActivityMetadata(ResourceClass = typeof(R), 
                      LabelResource = "ActivityLabelFileMove", 
                      TitleResource = "ActivityTitleFileMove", 
                      KeywordsResource = "KeywordsFileSystemMovefiles", 
                      HelpId = 1002813)]
    [Activity(Id = "move", BelongsTo = typeof(FileAction), BinderType = typeof(MoveBinder))]
    public class MoveActivity : ActivityInfo
    {
        /// <summary>
        /// Display the description on the care based on the actions performed
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            // Same flow as CopyActivity.DescribeStep with the move resources; the cast throws if
            // the binder is not a MoveBinder.
            MoveBinder binder = (MoveBinder)args.Binder;
            if (binder.FileMode == FileModeOperation.File)
                args.Builder.AppendFormat(R.ActivitySDFileMove, binder.Source, binder.Destination);
            else
                args.Builder.AppendFormat(R.ActivitySDFolderMove, binder.Source, binder.Destination);

            if (!string.IsNullOrWhiteSpace(binder.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDFileCreateDataset, binder.ResultDataset, binder.FileMode);

            args.Builder.Append(GetFileOptionsVisualDescription(binder));
            args.Builder.Append(binder.AttributesBinder.GetVisualDescription());
        }

        /// <summary>
        /// GetFileOptionsVisualDescription method to Describe the operations performed occured
        /// </summary>
        /// <param name="binder"></param>
        /// <returns></returns>
        private string GetFileOptionsVisualDescription(MoveBinder binder)
        {
            // This matches the copy version rule for rule, so changing one leaves the copy and
            // move descriptions different unless the other is changed too.
            var options = new StringBuilder();
            if (binder.IncludeSubFolders)
            {
                options.Append(Common.R.IncludeSubFolder);
                if (binder.PreserveFolderStructure)
                {
                    options.Append(Common.R.PreserverFolder);
                }
            }
            if (binder.OverwriteIfExist)
            {
                options.Append(Common.R.Overwrite);  
                if (binder.OverwriteIfAtDestination)
                {
                    options.Append(Common.R.OnlyIfExistAtDest);
                }
                if (binder.OverwriteNewer)
                {
                    options.Append(Common.R.OnlyIfNew);
                }
                if (binder.OverwriteReadOnly)
                {
                    options.Append(Common.R.OverwriteReadOnly);
                }
                if (binder.OverwriteHidden)
                {
                    options.Append(Common.R.OnlyIfHidden);
                }
            }

            if (binder.ResetArchiveFlag)
            {
                options.Append(Common.R.ResetArchieve);
            }
            if (!string.IsNullOrEmpty(binder.ExcludeMask))
            {
                options.Append(string.Format(Common.R.ExcludeMask, binder.ExcludeMask));
            }
            if (binder.HasIfNewerThan)
            {
                options.Append(string.Format(Common.R.OnlyIfNewerThan, binder.IfNewerThan.GetVisualDescription()));
            }
            if (binder.HasIfOlderThan)
            {
                options.Append(string.Format(Common.R.OnlyIfOlderThan, binder.IfOlderThan.GetVisualDescription()));
            }
            return options.ToString();
        }
    }


    /// <summary>
    /// This is the delet activity which will delete the file or folder
    /// </summary>
    [ActivityMetadata(ResourceClass = typeof(R), 
                      LabelResource = "ActivityLabelFileDelete", 
                      TitleResource = "ActivityTitleFileDelete", 
                      KeywordsResource = "KeywordsFileSystemDeleteFiles", 
                      HelpId = 1002807)]
                    [Activity(Id = "delete", BelongsTo = typeof(FileAction), 
        BinderType = typeof(DeleteBinder))]
    public class DeleteActivity : ActivityInfo
    {
        /// <summary>
        /// Override the Describe the Step method to intergate the operations performed on the cart
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            // Delete has no destination, so only Source fills the main sentence.
            DeleteBinder binder = (DeleteBinder)args.Binder;
            if (binder.FileMode == FileModeOperation.File)
                args.Builder.AppendFormat(R.ActivitySDFileDelete, binder.Source);
            else
                args.Builder.AppendFormat(R.ActivitySDFolderDelete, binder.Source);

            // The recycle-bin clause comes right after the main sentence and before the dataset
            // clause; reordering these calls changes the order of the text.
            if (binder.Recycle)
            {
                args.Builder.Append(R.ActivitySDDeleteWithRecycleBin);
            }

            if (!string.IsNullOrWhiteSpace(binder.ResultDataset))
                args.Builder.AppendFormat(R.ActivitySDFileCreateDataset, binder.ResultDataset, binder.FileMode);

            args.Builder.Append(GetFileOptionsVisualDescription(binder));
            args.Builder.Append(binder.AttributesBinder.GetVisualDescription());
        }

        /// <summary>
        /// This method will describe the options performed 
        /// </summary>
        /// <param name="binder"></param>
        /// <returns></returns>
        private string GetFileOptionsVisualDescription(DeleteBinder binder)
        {
            // Delete describes only subfolders (with no folder-structure qualifier), the exclude
            // mask and the two date filters; it has no overwrite or archive-reset group.
            var options = new StringBuilder();
            if (binder.IncludeSubFolders)
            {
                options.Append(Common.R.IncludeSubFolder);
            }

            if (!string.IsNullOrEmpty(binder.ExcludeMask))
            {
                options.Append(string.Format(Common.R.ExcludeMask, binder.ExcludeMask));
            }

            if (binder.HasIfNewerThan)
            {
                options.Append(string.Format(Common.R.OnlyIfNewerThan, binder.IfNewerThan.GetVisualDescription()));
            }
            if (binder.HasIfOlderThan)
            {
                options.Append(string.Format(Common.R.OnlyIfOlderThan, binder.IfOlderThan.GetVisualDescription()));
            }
            return options.ToString();
        }
    }
}

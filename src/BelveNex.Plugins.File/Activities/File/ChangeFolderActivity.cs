/*
 * Describes the change-folder step. The step belongs to FileAction and is set up through
 * ChangeFolderBinder, and the legacy attribute ties it to the AMCHANGEFOLDER action tag.
 */
using BelveNex.Common.ComponentModel;
using BelveNex.Plugins.File.Binders;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.File
{
    [LegacyActivity(ActionTag = "AMCHANGEFOLDER")]
    [ActivityMetadata(
        ResourceClass = typeof(R),
        LabelResource = "ActivityLabelChangeFolder",
        TitleResource = "ActivityTitleChangeFolder",
        CategoryResource = "CategoryFolder",
        KeywordsResource = "KeywordsFileSystemChangeFolders",
        HelpId = 1002801)]
    [Activity(
        Id = "change_folder",
        BelongsTo = typeof(Actions.FileAction),
        BinderType = typeof(ChangeFolderBinder))]
    public class ChangeFolderActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            // The direct cast throws InvalidCastException if the step carries any binder type
            // other than the one named in the Activity attribute.
            var itemBinder = (ChangeFolderBinder)args.Binder;
            var builder = args.Builder;

            // The binder's Folder fills format slot 0 of the resource string.
            builder.Append(string.Format(R.ActivitySDChangeFolder, itemBinder.Folder));
        }
    }
}

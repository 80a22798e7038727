/*
 * Describes the if-folder-exists branch step: an exists or not-exists sentence naming the folder,
 * then the selection-option phrases and the attribute filters. The option phrases come from
 * GetFileOptionsVisualDescription, which checks five binder settings independently and returns an
 * empty string when none are set.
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
        LabelResource = "ActivityLabelIfFolderExists", 
        TitleResource = "ActivityTitleIfFolderExists", 
        CategoryResource = "CategoryIf", 
        KeywordsResource = "KeywordsFileSystemIfFolderExists",
        HelpId = 1003107 
    )]

    [Activity(
        Id = "folder_exist",
        BinderType = typeof(IfFolderExistsBinder),
        Type = BelveNex.Plugins.ActivityType.Branch
    )]
    public class IfFolderExistsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            // This is a direct cast, so another binder type throws InvalidCastException.
            IfFolderExistsBinder binder = (IfFolderExistsBinder)args.Binder;
            // Only FolderExistMode.Exist gives the exists sentence. Every other Mode value
            // produces the not-exists sentence.
            if (binder.Mode == FolderExistMode.Exist)
                args.Builder.AppendFormat(R.ActivitySDIfFolderExists, binder.Folder);
            else
                args.Builder.AppendFormat(R.ActivitySDIfFolderNotExists, binder.Folder);
            args.Builder.Append(GetFileOptionsVisualDescription(binder));
            // AttributesBinder is used without a null check, so the binder must provide one.
            args.Builder.Append(binder.AttributesBinder.GetVisualDescription());
        }

        /// <summary>
        /// Visual Description of File Options
        /// </summary>
        /// <param name="binder"></param>
        /// <returns></returns>
        private string GetFileOptionsVisualDescription(IfFolderExistsBinder binder)
        {
            StringBuilder builder = new StringBuilder();

            // Phrases follow the order subfolders, match case, exclude mask, newer-than,
            // older-than. For example, IncludeSubFolders and HasIfNewerThan both true give the
            // subfolder text, then the newer-than text.
            if (binder.IncludeSubFolders)
            {
                builder.Append(CommonR.IncludeSubFolder);
            }

            if (binder.MatchCase)
            {
                builder.Append(CommonR.MatchCase);
            }

            // A null or empty mask counts as no mask and adds nothing.
            if (!string.IsNullOrEmpty(binder.ExcludeMask))
            {
                builder.Append(string.Format(CommonR.ExcludeMask, binder.ExcludeMask));
            }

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

/*
 * Describes a folder synchronization step. Bidirectional sync uses one template and every other
 * SyncType uses another, both naming Folder1 and Folder2. An exact copy is described by a single
 * phrase; otherwise the subfolder and read-only options add their own phrases.
 */
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.File
{
	/// <summary>
	/// Summary description for SynchronizeFolders.
	/// </summary>
    [ActivityAttribute(Id = "synchronize_folders", BelongsTo = typeof(FileAction), BinderType = typeof(SynchronizeFoldersBinder))]
    [LegacyActivity(ActionTag = "AMSYNCFOLDERS")]
    [Plugins.ActivityMetadata(
		ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelSynchronizeFolders",
		TitleResource = "ActivityTitleSynchronizeFolders",
        HelpId = 1002818,
        KeywordsResource = "KeywordsFileSystemSynchronizeFolders", CategoryResource = "CategoryFolder" )]
	public class SynchronizeFoldersActivity : ActivityInfo
	{
		/// <summary>
		/// Builds the activity's visual description.
		/// </summary>
		/// <param name="args"></param>
		public override void DescribeStep(DescribeStepArgs args)
		{
			// A direct cast, so a binder of another type throws InvalidCastException rather than
			// yielding null.
			SynchronizeFoldersBinder buffer  = (SynchronizeFoldersBinder)args.Binder;
			
			// Any SyncType other than Bidirectional is described with the unidirectional template,
			// with Folder1 before Folder2.
			if(buffer.SyncType == SynchronizationType.Bidirectional)
				args.Builder.AppendFormat(R.ActivitySDSynchronizeFoldersBiDirection, buffer.Folder1,buffer.Folder2);
			else
				args.Builder.AppendFormat(R.ActivitySDSynchronizeFoldersUniDirection, buffer.Folder1,buffer.Folder2);

			// When ExactCopy is set, the subfolder and read-only flags are not described at all,
			// even if they are set on the binder.
			if(buffer.ExactCopy)
				args.Builder.Append(R.ActivitySDSynchronizeFoldersMakeExactCopy);
			else
			{
                // These two flags are independent, so either, both or neither phrase can follow
                // the folder sentence.
                if (buffer.IncludeSubFolders)
                    args.Builder.Append(R.ActivitySDSynchronizeFoldersProcessSubDirs);

                if (buffer.IncludeReadOnly)
                    args.Builder.Append(R.ActivitySDSynchronizeFoldersIncludeReadOnly);
			}
		}
	}
}

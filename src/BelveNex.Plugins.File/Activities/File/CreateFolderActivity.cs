/*
 * Registers the folder-creation step with the plugin framework through its attributes. When the
 * framework asks for a step description, it writes one sentence into the shared builder. That
 * sentence comes from a resource template filled with the binder's Folder value.
 */
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.File
{
	/// <summary>
	/// Defines the activity properties for the CreateFolderActivity activity.
	/// </summary>
    [LegacyActivity(ActionTag = "AMCREATEFOLDER")]
    [ActivityAttribute(Id = "create_folder", BelongsTo = typeof(FileAction), BinderType = typeof(CreateFolderBinder))]
    [Plugins.ActivityMetadata(
		ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelCreateFolder",
		TitleResource = "ActivityTitleCreateFolder",
        HelpId = 1002805,
        KeywordsResource = "KeywordsFileSystemCreateFolders", CategoryResource = "CategoryFolder" )]
	public class CreateFolderActivity : ActivityInfo
	{
		/// <summary>
		/// Builds the activity's visual description.
		/// </summary>
		/// <param name="args"></param>
		public override void DescribeStep(DescribeStepArgs args)
		{
			// The as-cast expects the CreateFolderBinder that the attribute above names as
			// BinderType.
			CreateFolderBinder buffer  = args.Binder as CreateFolderBinder;

			System.Text.StringBuilder builder = args.Builder;
			// Folder fills the template's only placeholder, and the text is appended, so anything
			// already in the builder stays ahead of it.
			builder.Append(string.Format(R.ActivitySDCreateFolder, buffer.Folder));
		}

	}
}

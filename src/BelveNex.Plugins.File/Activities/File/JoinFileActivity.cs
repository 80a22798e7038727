/*
 * Describes a file-join step in a fixed order. A resource template naming the input file and the
 * destination forms the first sentence. Up to three fixed phrases follow, one for each option that
 * is switched on. All text goes into the builder the framework passes in.
 */
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.File
{
	/// <summary>
	/// Defines the activity properties for the JoinFileActivity activity.
	/// </summary>
    [LegacyActivity(ActionTag = "AMMERGEFILE")]
    [ActivityAttribute(Id = "join_files", BelongsTo = typeof(FileAction), BinderType = typeof(JoinFileBinder))]
    [Plugins.ActivityMetadata(
		ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelJoinFile",
		TitleResource = "ActivityTitleJoinFile",
        HelpId = 1002812,
        KeywordsResource = "KeywordsFileSystemJoinfiles", CategoryResource="CategoryFile")]
	public class JoinFileActivity : ActivityInfo
	{
		/// <summary>
		/// Builds the activity's visual description.
		/// </summary>
		/// <param name="args"></param>
		public override void DescribeStep(DescribeStepArgs args)
		{
			// The as-cast expects the JoinFileBinder named as BinderType in the attribute above.
			JoinFileBinder buffer  = args.Binder as JoinFileBinder; 

			var builder = args.Builder;
			
			// A null or empty Destination is shown as the localized R.Original text in the
			// destination slot, so the sentence always has both placeholders filled.
			if(!string.IsNullOrEmpty(buffer.Destination))
			{
				builder.Append(string.Format(R.ActivitySDJoinFile, buffer.File, buffer.Destination));
			}
			else
			{
				builder.Append(string.Format(R.ActivitySDJoinFile, buffer.File, R.Original));
			}

			// The three flags are checked independently, so anywhere from none to all three
			// phrases can follow. They always appear in overwrite, pieces-must-exist, recycle
			// order.
			if (buffer.bOverwrite)
                builder.Append(R.ActivitySDFileOverwrite);

			if(buffer.bAllFilePiecesMustExit)
                builder.Append(R.ActivitySDJoinFileAllFilePiecesMustExist);

            if (buffer.bRecycleFilePieces)
                builder.Append(R.ActivitySDJoinFileRecycleAllFiles);
		}
	}
}

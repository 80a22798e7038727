/*
 * Describes a write-to-file step in this order: the data and target file, an overwrite phrase when
 * FileModify is Overwrite, the encoding, and the result variable if one is named. The attribute
 * also sets DATA as the activity's DefaultAttribute.
 */
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.File
{
	/// <summary>
	/// Summary description for WriteToFileActivity.
	/// </summary>
    [ActivityAttribute(Id = "write_file", BelongsTo = typeof(FileAction), DefaultAttribute="DATA", BinderType = typeof(WriteToFileBinder))]
    [Plugins.ActivityMetadata(HelpId = 1002820,
       ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelWriteToFile",
       TitleResource = "ActivityTitleWriteToFile",
       KeywordsResource = "KeywordsFileSystemWriteToFiles", CategoryResource="CategoryFile")]
    [LegacyActivity(ActionTag = "AMFILEWRITE")]
	public class WriteToFileActivity : ActivityInfo
	{
		/// <summary>
		/// Builds the activity's visual description.
		/// </summary>
		/// <param name="args"></param>
		public override void DescribeStep(DescribeStepArgs args)
		{
			WriteToFileBinder buffer  = args.Binder as WriteToFileBinder;

        	System.Text.StringBuilder builder = args.Builder;

			// DataToWrite fills the first placeholder and File the second.
			builder.Append(string.Format(R.ActivitySDWriteToFile, buffer.DataToWrite, buffer.File));

			// Only Overwrite adds a phrase; any other FileModifyType adds nothing here.
			if(buffer.FileModify == FileModifyType.Overwrite)
				builder.Append(R.ActivitySDWriteToFileOverwritten);

			// The encoding sentence is added unconditionally.
			builder.Append(string.Format(R.ActivitySDWriteToFileEncoding, buffer.EncodingType));

			// A null or empty ResultVariable adds nothing, so the encoding sentence ends the
			// description.
			if(!string.IsNullOrEmpty(buffer.ResultVariable))
				builder.Append(string.Format(R.ActivitySDWriteToFileResultVariable, buffer.ResultVariable));

		}
	}
}

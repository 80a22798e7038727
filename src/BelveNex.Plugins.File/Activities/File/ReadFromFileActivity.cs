/*
 * Builds the description of a read-from-file step. A partial read names the start position and, if
 * set, a byte limit, then the optional new-position variable, then the result variable. A full
 * read names file and result in one template. Encoding and the optional byte-count variable are
 * appended in both cases.
 */
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.File
{
	/// <summary>
	/// Defines the activity properties for the ReadFromFileActivity activity.
	/// </summary>
    [LegacyActivity(ActionTag = "AMFILEREAD")]
    [ActivityAttribute(Id = "read_file", BelongsTo = typeof(FileAction), BinderType = typeof(ReadFromFileBinder))]
    [Plugins.ActivityMetadata(HelpId = 1002814,
		ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelReadFromFile",
		TitleResource = "ActivityTitleReadFromFile",
        KeywordsResource = "KeywordsFileSystemReadFromFile", CategoryResource="CategoryFile")]
	public class ReadFromFileActivity : ActivityInfo
	{
		/// <summary>
		/// Builds the activity's visual description.
		/// </summary>
		/// <param name="args"></param>
		public override void DescribeStep(DescribeStepArgs args)
		{
			ReadFromFileBinder buffer  = args.Binder as ReadFromFileBinder; 

        	System.Text.StringBuilder builder = args.Builder;
			
			// bReadPartialFile picks between the multi-sentence partial description and the single
			// full-read template further down.
			if(buffer.bReadPartialFile)
			{
                // MaxBytes is a string, so an empty or null value selects the
                // ActivitySDReadFromFileFully template, which takes only file and position,
                // instead of the one with a byte limit.
                if (!string.IsNullOrEmpty(buffer.MaxBytes))
				    builder.Append(string.Format(R.ActivitySDReadFromFilePartially, buffer.File,buffer.ReadFromPosition, buffer.MaxBytes));
                else
                    builder.Append(string.Format(R.ActivitySDReadFromFileFully, buffer.File, buffer.ReadFromPosition));
				
				// The new-position sentence is added only when a variable name is given, and
				// always before the result-variable sentence.
				if(!string.IsNullOrEmpty(buffer.NewPositionVariable))
					builder.Append(string.Format(R.ActivitySDReadFromFilePosition, buffer.NewPositionVariable));

				// In the partial branch the result variable gets its own sentence; the full-read
				// template below carries it inline instead.
				builder.Append(string.Format(R.ActivitySDReadFromFileStoreData, buffer.ResultVariable));
			}
			else
			{
				builder.Append(string.Format(R.ActivitySDReadFromFile, buffer.File, buffer.ResultVariable));
			}
			
			// Appended on both branches, so the encoding is stated for every read step.
			builder.Append(string.Format(R.ActivitySDReadFromFileEncoding, buffer.EncodingType));

			// A null or empty BytesVariable adds nothing, leaving the encoding sentence as the
			// last text.
			if(!string.IsNullOrEmpty(buffer.BytesVariable))
				builder.Append(string.Format(R.ActivitySDReadFromFilePopulateNumOfBytes, buffer.BytesVariable));

		}
	}
}

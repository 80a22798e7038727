/*
 * Describes a split-file step with a single template filled with five values: file name,
 * piece-size label, target folder, size and byte unit. A null file or folder is replaced with an
 * empty string before formatting.
 */
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.File
{
	/// <summary>
	/// Defines the activity properties for the SplitFileActivity activity.
	/// </summary>
    [LegacyActivity(ActionTag = "AMSPLITFILE")]
    [ActivityAttribute(Id = "split_file", BelongsTo = typeof(FileAction), BinderType = typeof(SplitFileBinder))]
    [Plugins.ActivityMetadata(
		ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelSplitFile",
		TitleResource = "ActivityTitleSplitFile",
        HelpId = 1002817,
        KeywordsResource = "KeywordsFileSystemSplitFiles", CategoryResource="CategoryFile")]
	public class SplitFileActivity : ActivityInfo
	{
		/// <summary>
		/// Builds the activity's visual description.
		/// </summary>
		/// <param name="args"></param>
		public override void DescribeStep(DescribeStepArgs args)
		{
			SplitFileBinder buffer  = args.Binder as SplitFileBinder;

        	System.Text.StringBuilder builder = args.Builder;
			// Starts empty so that a null FileToSplit still formats as blank text.
			string sFileName = string.Empty;
			// Starts as the enum's label for PieceSize; only the Other case below replaces it.
			string sType = EnumExtensions.GetLabel(buffer.PieceSize);
			// Starts empty so that a null SplitFolder still formats as blank text.
			string sFolder = string.Empty;
			string sSize = buffer.Size;
			// The byte-unit label is upper-cased, so it always appears in capitals whatever case
			// the enum label has.
			string sByteType = EnumExtensions.GetLabel(buffer.ByteType).ToUpper();

			if(!string.IsNullOrEmpty(buffer.FileToSplit))
			{
				sFileName = buffer.FileToSplit;
			}

			if(!string.IsNullOrEmpty(buffer.SplitFolder))
			{
				sFolder = buffer.SplitFolder;
			}
			
			// The Other piece size is shown as the literal word custom instead of its enum label,
			// while sSize still carries the entered Size.
			if(buffer.PieceSize == FileSplitPieceSizeType.Other)
			{
				sType = "custom";
			}
			// The placeholder order is file, type, folder, size, byte unit, matching the
			// arguments.
			builder.AppendFormat(R.ActivitySDSplitFile, sFileName, sType, sFolder, sSize, sByteType);
		}
	}
}

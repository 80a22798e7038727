/*
 * Builds the file-content loop's step description from raw parameters rather than a supplied
 * builder. It loads a fresh LoopFileContentBinder from the AmlParam and formats the file and
 * result variable. Delimiter and encoding phrases are added only when they differ from NewLine and
 * ANSI.
 */
using System.Text;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.File
{
    [ActivityMetadata(
        LabelResource = "ActivityLabelLoopFileContent",
        TitleResource = "ActivityTitleLoopFileContent",
        KeywordsResource = "KeywordsFileSystemLoopFileContent",
        CategoryResource = "CategoryLoop",
        ResourceClass=typeof(R),
        HelpId=1003706
    )]
    [LegacyActivity(Selector = "type")]
    [Activity(
        Id = "FILECONTENTS",
        BinderType = typeof(LoopFileContentBinder),
        Type =BelveNex.Plugins.ActivityType.Loop
    )]

    public class LoopFileContentActivity : ActivityInfo
    {
		public override string GetStepDescription(AmlParam p)
		{
			LoopFileContentBinder binder = new LoopFileContentBinder();
			binder.Load(p,null);

			StringBuilder sb = new StringBuilder();

			sb.AppendFormat(R.ActivitySDLoopFileContent, binder.File, binder.ResultVariable);

			// NewLine adds no delimiter phrase. Custom is skipped here because the next check
			// shows its custom text instead of the enum name; for example, Custom with
			// CustomDelimiter ";" shows ";" in the phrase.
			if(binder.Delimiter != Delimiters.NewLine && binder.Delimiter != Delimiters.Custom)
				sb.AppendFormat(R.ActivitySDLoopFileContent_Delimiter, binder.Delimiter);

			if(binder.Delimiter == Delimiters.Custom)
				sb.AppendFormat(R.ActivitySDLoopFileContent_Delimiter, binder.CustomDelimiter);

			// ANSI adds nothing, and any other encoding is shown by its string form.
			if(binder.Encoding != FileEncodingType.ANSI)
				sb.AppendFormat(R.ActivitySDLoopFileContent_Encoding, binder.Encoding);

			return sb.ToString();
		}
    }
}

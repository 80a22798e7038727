/*
 * Describes the loop-over-files step. It appends the folder, an optional result variable and
 * result dataset (each with the Mode label), a file-name-only note and a sort note. It then adds
 * the selection-option phrases and attribute filters, all written to the builder supplied by the
 * caller.
 */
using System.Text;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using CommonR = BelveNex.Resources.Plugins.Common.R;

namespace BelveNex.Plugins.File.Activities.File
{
    [ActivityMetadata(
        LabelResource = "ActivityLabelLoopFiles", 
        TitleResource = "ActivityTitleLoopFiles", 
        KeywordsResource = "KeywordsFileSystemLoopFiles", 
        CategoryResource = "CategoryLoop", 
        ResourceClass = typeof(R),
        HelpId = 1003707 
    )]
    [LegacyActivity(Selector = "type")]
    [Activity(
        Id = "FOLDER",
        BinderType = typeof(LoopFilesBinder),
        Type = BelveNex.Plugins.ActivityType.Loop
    )]

    public class LoopFilesActivity : ActivityInfo
    {
		public override void DescribeStep(DescribeStepArgs args)
		{
			// This is a direct cast, so any other binder type throws InvalidCastException.
			LoopFilesBinder binder = (LoopFilesBinder)args.Binder;
			args.Builder.AppendFormat(R.ActivitySDLoopFiles, binder.Folder);

            // The variable and the dataset are checked separately. When both names are set, both
            // phrases appear, each followed by the same Mode label.
            if (!string.IsNullOrEmpty(binder.ResultVariable))
                args.Builder.AppendFormat(R.ActivitySDLoopFiles_ResultVariable, binder.ResultVariable, binder.Mode.GetLabel());

			if (!string.IsNullOrEmpty(binder.ResultDataset))
				args.Builder.AppendFormat(R.ActivitySDLoopFiles_ResultDataset, binder.ResultDataset, binder.Mode.GetLabel());

			if (binder.OnlyFileName)
				args.Builder.Append(R.ActivitySDLoopFiles_OnlyFileName);

			// LoopSort.None adds nothing, and any other value is written by its string form.
			if (binder.Sorting != LoopSort.None)
				args.Builder.AppendFormat(R.ActivitySDLoopFiles_Sort, binder.Sorting);

			args.Builder.Append(GetFileOptionsVisualDescription(binder));
			// The attribute filters always come last, after the option phrases.
			args.Builder.Append(binder.AttributesBinder.GetVisualDescription());
		}

	    private string GetFileOptionsVisualDescription(LoopFilesBinder binder)
	    {
		    // Each option adds its phrase independently, in the order subfolders, match case,
		    // exclude mask, newer-than, older-than. With none set, the result is an empty string.
		    StringBuilder builder = new StringBuilder();

		    if (binder.IncludeSubFolders)
		    {
			    builder.Append(CommonR.IncludeSubFolder);
		    }

		    if (binder.MatchCase)
		    {
			    builder.Append(CommonR.MatchCase);
		    }

		    if (!string.IsNullOrEmpty(binder.ExcludeMask))
		    {
			    builder.Append(string.Format(CommonR.ExcludeMask, binder.ExcludeMask));
		    }

		    // The dates are read only when their Has flag is true.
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

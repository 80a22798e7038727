/*
 * Describes the empty step: a fixed opening phrase, then optional confirmation and progress
 * phrases chosen by the EmptyBinder flags.
 */
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using System.Text;

namespace BelveNex.Plugins.File.Activities.File
{
    [ActivityMetadata(
        ResourceClass = typeof(R),
        LabelResource = "ActivityLabelempty", 
        TitleResource = "ActivityTitleempty", 
        CategoryResource = "CategoryGeneral", 
        KeywordsResource = "KeywordsFileSystememptys",
        HelpId = 1002808
    )]
    [LegacyActivity(ActionTag = "AMEMPTYRECYCLEBIN")]
    [Activity(
        Id = "empty",
        BelongsTo = typeof(FileAction),
        BinderType = typeof(EmptyBinder)
    )]
    public class EmptyActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder builder = args.Builder;
            // This is a direct cast, so a binder of another type throws InvalidCastException.
            EmptyBinder binder = (EmptyBinder)args.Binder;
            // AppendFormat is called with no arguments, so the resource text is still parsed as a
            // format string. It must contain no placeholders, and any literal braces must be
            // doubled.
            builder.AppendFormat(R.ActivityTaglineRecycleBinEmpty);
            if (binder.Confirmation)
                builder.AppendFormat(R.ActivityTaglineRecycleBinShowConfirm);

            if (binder.Progress)
                builder.AppendFormat(R.ActivityTaglineRecycleBinShowProgress);
        }
    }
}

/*
 * Registers the PDF convert activity under the id convert with ConvertBinder. Its DescribeStep
 * fetches the builder and casts the binder but appends no text, so the step description stays as
 * the builder already held it.
 */
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    /// <summary>
    /// Defines the activity properties for the ConvertActivity activity.
    /// </summary>
    [ActivityAttribute(Id = "convert", BelongsTo = typeof(PDFFile), BinderType = typeof(ConvertBinder))]
    [Plugins.ActivityMetadata(
        ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFConvert",
        TitleResource = "ActivityTitlePDFConvert", HelpId = 1004230,
        KeywordsResource = "KeywordsPDFConvert", CategoryResource = "CategoryPDFManipulation")]
    public class ConvertActivity : ActivityInfo
    {
        /// <summary>
        /// Builds the activity's visual description.
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var builder = args.Builder;
            // The direct cast still throws InvalidCastException if the binder is not a
            // ConvertBinder, even though no field of it is read.
            ConvertBinder buffer = (ConvertBinder)args.Binder;
        }
    }
}

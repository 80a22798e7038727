/*
 * Describes extracting attachments from a PDF. The destination comes first. The session name
 * follows or, without a session, the existing PDF.
 */
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    /// <summary>
    /// Defines the activity properties for the ExtractPDFAttachments activity.
    /// </summary>
    [ActivityAttribute(Id = "extract_attachment", BelongsTo = typeof(PDFFile), BinderType = typeof(ExtractAttachmentBinder))]
    [Plugins.ActivityMetadata(
        ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFExtractAttachments",
        TitleResource = "ActivityTitleExtractAddAttachments", HelpId = 1004223,
        KeywordsResource = "KeywordsPDFAttachments", CategoryResource = "CategoryPDFAttachments")]
    public class ExtractPDFAttachmentsActivity : ActivityInfo
    {
        /// <summary>
        /// Builds the activity's visual description.
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var builder = args.Builder;
            ExtractAttachmentBinder buffer = (ExtractAttachmentBinder)args.Binder;
            // The destination sentence is written for every step, before the session choice.
            builder.AppendFormat(R.CrateAndPopulateDatasetPDfExtractAttachments, buffer.Destination);

            // With a session only its name is shown, and the existing PDF is left out.
            if (buffer.UseSession)
            {
                builder.AppendFormat(R.ActivitySDCreateSession, buffer.SessionName);
            }

            // Without a session the existing PDF is named regardless of PDFSessionType.
            if (!buffer.UseSession)
            {
                    builder.AppendFormat(R.ActivityExistingPDF, buffer.ExistingPDF);
            }
        }
    }
}

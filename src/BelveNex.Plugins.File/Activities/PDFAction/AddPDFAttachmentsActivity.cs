/*
 * Describes adding attachments to a PDF in two parts. The attachment FileName always comes first.
 * Then the description names the session or, without a session, the existing PDF.
 */
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    /// <summary>
    /// Defines the activity properties for the AddPDFAttachments activity.
    /// </summary>
    [ActivityAttribute(Id = "add_attachment", BelongsTo = typeof(PDFFile), BinderType = typeof(AddAttachmentBinder))]
    [Plugins.ActivityMetadata(
        ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFAddAttachments",
        TitleResource = "ActivityTitlePDFAddAttachments", HelpId = 1004203,
        KeywordsResource = "KeywordsPDFAttachments", CategoryResource = "CategoryPDFAttachments")]
    public class AddPDFAttachmentsActivity : ActivityInfo
    {
        /// <summary>
        /// Builds the activity's visual description.
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var builder = args.Builder;
            AddAttachmentBinder buffer = (AddAttachmentBinder)args.Binder;
            // Written first, whatever the session choice.
            builder.AppendFormat(R.CrateAndPopulateDatasetPDfAddAttachments, buffer.FileName);

            // With a session, only its name is shown and the existing PDF is not mentioned.
            if (buffer.UseSession)
            {
                builder.AppendFormat(R.ActivitySDCreateSession, buffer.SessionName);
            }

            // Without a session the existing PDF is always named, since PDFSessionType is not
            // consulted here.
            if (!buffer.UseSession)
            {
                    builder.AppendFormat(R.ActivityExistingPDF, buffer.ExistingPDF);
            }
            }
        }
}

/*
 * Describes deleting attachments from a PDF. A custom attachment type names FileName, and any
 * other type uses the delete-all sentence. The session name or the existing PDF follows.
 */
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    /// <summary>
    /// Defines the activity properties for the DeletePDFAttachments activity.
    /// </summary>
    [ActivityAttribute(Id = "delete_attachment", BelongsTo = typeof(PDFFile), BinderType = typeof(DeleteAttachmentBinder))]
    [Plugins.ActivityMetadata(
        ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFDeleteAttachments",
        TitleResource = "ActivityTitlePDFDeleteAttachments", HelpId = 1004222,
        KeywordsResource = "KeywordsPDFAttachments", CategoryResource = "CategoryPDFAttachments")]
    public class DeletePDFAttachmentsActivity : ActivityInfo
    {
        /// <summary>
        /// Builds the activity's visual description.
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var builder = args.Builder;
            DeleteAttachmentBinder buffer = (DeleteAttachmentBinder)args.Binder;
            // Only AttachmentType.Custom names a file; every other value is described as deleting
            // all attachments.
            if (buffer.AttachmentType == AttachmentType.Custom)
            {
                builder.AppendFormat(R.CrateAndPopulateDatasetPDfDeleteAttachments, buffer.FileName);
            }
            else
            {
                builder.AppendFormat(R.CrateAndPopulateDatasetPDfDeleteAttachmentsAll);
            }

            // With a session only its name is shown, and the existing PDF is left out.
            if (buffer.UseSession)
            {
                builder.AppendFormat(R.ActivitySDCreateSession, buffer.SessionName);
            }

            // Without a session the existing PDF is named regardless of PDFSessionType, and no
            // save-as target is described.
            if (!buffer.UseSession)
            {
                    builder.AppendFormat(R.ActivityExistingPDF, buffer.ExistingPDF);
            }
        }
    }
}

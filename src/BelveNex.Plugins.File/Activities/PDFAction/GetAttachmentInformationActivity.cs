/*
 * Describes a step that fills a dataset with attachment information from a PDF, registered as
 * "get_attachment_info" for the PDFFile action. DescribeStep names the dataset first, then either
 * the session name or the existing PDF file, depending on UseSession.
 */
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [Activity(Id = "get_attachment_info", BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(GetAttachmentInfoBinder))]
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelAttachmentGetInfo", TitleResource = "ActivityTitleAttachmentGetInfo", CategoryResource = "CategoryPDFAttachments", KeywordsResource = "KeywordsPDFAttachments", HelpId = 1004224)]
    public class GetAttachmentInformationActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (GetAttachmentInfoBinder)args.Binder;

            // Written for every binder state; only the source fragment that follows varies.
            description.AppendFormat(R.CrateAndPopulateDatasetAttachmentInfo, binder.Dataset);
            if (binder.UseSession)
            {
                description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
            }
            // This check is the complement of the one above, so exactly one source fragment
            // follows.
            if (!binder.UseSession)
            {
                description.AppendFormat(R.ActivityExistingPDF, binder.ExistingPDF); 
            }
        }

        #endregion
    }
}

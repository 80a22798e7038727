/*
 * Describes a step that reads PDF signatures into a dataset, registered as "get_signature" for the
 * PDFFile action with GetSignatureBinder as its settings. The summary names the dataset, then
 * either the session or the existing PDF file.
 */
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [Activity(Id = "get_signature", BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(GetSignatureBinder))]
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFGetSignature", TitleResource = "ActivityTitlePDFGetSignature", CategoryResource = "CategoryCryptoSignature", KeywordsResource = "KeywordsPDFGetSignature", HelpId = 1004214)]
    public class GetSignatureActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (GetSignatureBinder)args.Binder;
            // The dataset fragment comes first and is written whatever UseSession holds.
            description.AppendFormat(R.ActivitySDPDFGetSignature, binder.Dataset);
            if (binder.UseSession)
            {
                description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName); 
            }
            // This check is the complement of the one above, so exactly one source fragment is
            // written, and there is no new-PDF case.
            if (!binder.UseSession)
            {
                description.AppendFormat(R.ActivityExistingPDF, binder.ExistingPDF);
            }
        }

        #endregion
    }
}

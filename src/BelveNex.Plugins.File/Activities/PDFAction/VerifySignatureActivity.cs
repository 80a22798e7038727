/*
 * Describes a step that verifies a PDF signature, registered as "verify_signature" for the PDFFile
 * action with VerifySignatureBinder as its settings. The summary names the signature and the
 * dataset. It then gives the document source: a session, an existing file with an optional save-as
 * target, or a new PDF.
 */
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;

using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [Activity(Id = "verify_signature", BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(VerifySignatureBinder))]
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFVerifySignature", TitleResource = "ActivityTitlePDFVerifySignature", CategoryResource = "CategoryCryptoSignature", KeywordsResource = "KeywordsPDFVerifySignature", HelpId = 1004231)]
    public class VerifySignatureActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (VerifySignatureBinder)args.Binder;

            // SignName and Dataset are written for every binder state, before the source fragment.
            description.AppendFormat(R.ActivitySDVerifySign,binder.SignName);
            description.AppendFormat(R.ActivitySDPDFSerchTextDataset, binder.Dataset);

            if (binder.UseSession)
            {
                description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
            }
            if (!binder.UseSession)
            {
                // Outside a session, ExistingFile adds ExistingPDF and, for SaveAs,
                // PDFDestination. Any other PDFSessionType is described through NewPDF.
                if (binder.PDFSessionType == PDFSessionType.ExistingFile)
                {
                    description.AppendFormat(R.ActivityExistingPDF, binder.ExistingPDF);
                    if (binder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                    {
                        description.AppendFormat(R.ActivitySDEndSessionSaveAs, binder.PDFDestination);
                    }
                }
                else
                {
                    description.AppendFormat(R.ActivityNewPDF, binder.NewPDF);
                }
            }
        }

        #endregion
    }
}

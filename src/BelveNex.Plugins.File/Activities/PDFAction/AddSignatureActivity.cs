/*
 * Describes a PDF signing step. Four sentences that are always written give the certificate file,
 * then the contact, location and reason, then the box placement and size, then the page. A phrase
 * follows if the signature is visible. The document part then names a session or the existing or
 * new PDF with an optional save-as target.
 */
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    /// <summary>
    /// Defines the activity properties for the AddSignatureActivity activity.
    /// </summary>
    [ActivityAttribute(Id = "sign", BelongsTo = typeof(PDFFile), BinderType = typeof(AddSignatureBinder))]
    [Plugins.ActivityMetadata(
        ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFAddSignature",
        TitleResource = "ActivityTitlePDFAddSignature", HelpId = 1004219,
        KeywordsResource = "KeywordsPDFAddSignature", CategoryResource = "CategoryCryptoSignature")]
    public class AddSignatureActivity : ActivityInfo
    {
        /// <summary>
        /// Builds the activity's visual description.
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var builder = args.Builder;
            AddSignatureBinder buffer = (AddSignatureBinder)args.Binder;

            builder.AppendFormat(R.ActivitySDPDFSignCer, buffer.SignFile);
            // Contact, location and reason fill the template in that order.
            builder.AppendFormat(R.ActivitySDSignWith, buffer.SignContact, buffer.SignLocation, buffer.SignReason);
            // The four placeholders take LeftMargin, CenterMargin, Width and Height in that order.
            builder.AppendFormat(R.ActivitySDSignPosition, buffer.LeftMargin, buffer.CenterMargin, buffer.Width,
                                 buffer.Height);
            builder.AppendFormat(R.ActivitySDSignLocation, buffer.Page);

            // An invisible signature adds no phrase, so the page sentence is then followed
            // directly by the document part.
            if (buffer.IsVisible)
            {
                builder.AppendFormat(R.ActivitySDSignLocationVisible);
            }

            // UseSession and its negation make the session sentence and the file sentences
            // mutually exclusive.
            if (buffer.UseSession)
            {
                builder.AppendFormat(R.ActivitySDCreateSession, buffer.SessionName);
            }

            if (!buffer.UseSession)
            {
                // Any session type other than ExistingFile is described as a new PDF.
                if (buffer.PDFSessionType == PDFSessionType.ExistingFile)
                {
                    builder.AppendFormat(R.ActivityExistingPDF, buffer.ExistingPDF);
                    // The destination is shown only when SaveAs is chosen for an existing file.
                    if (buffer.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                    {
                        builder.AppendFormat(R.ActivitySDEndSessionSaveAs, buffer.PDFDestination);
                    }
                }
                else
                {
                    builder.AppendFormat(R.ActivityNewPDF, buffer.NewPDF);
                }
            }
        }
    }
}

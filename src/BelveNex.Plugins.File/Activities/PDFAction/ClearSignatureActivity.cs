/*
 * Describes removing signatures from a PDF. It first says that either all signatures or the one
 * named by SignName are removed. It then names the session or the existing or new PDF, with a
 * save-as target when chosen.
 */
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    /// <summary>
    /// Defines the activity properties for the ClearSignatureActivity activity.
    /// </summary>
    [ActivityAttribute(Id = "clear", BelongsTo = typeof(PDFFile), BinderType = typeof(ClearSignatureBinder))]
    [Plugins.ActivityMetadata(
        ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFClearSignature",
        TitleResource = "ActivityTitlePDFClearSignature", HelpId = 1004202,
        KeywordsResource = "KeywordsPDFClearSignature",  CategoryResource = "CategoryCryptoSignature")]
    public class ClearSignatureActivity : ActivityInfo
    {
        /// <summary>
        /// Builds the activity's visual description.
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var builder = args.Builder;
            ClearSignatureBinder buffer = (ClearSignatureBinder)args.Binder;

            // All uses its template with no arguments.
            if (buffer.RemoveSignature == RemoveSignature.All)
            {
                builder.AppendFormat(R.ActivitySDPDFRemoveSign);
            }
            // These are separate ifs, so a RemoveSignature value that is neither All nor SignName
            // adds no removal text.
            if (buffer.RemoveSignature == RemoveSignature.SignName)
            {
                builder.AppendFormat(R.ActivitySDPDFRemoveSignName, buffer.SignName);
            }

            // With a session only its name is shown, and the file sentences below are skipped.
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

/*
 * Builds the step summary for PDF decryption, registered as "decrypt" for the PDFFile action.
 * DescribeStep appends a fixed decryption fragment, then says where the document comes from. That
 * is either a named session or a file, and an existing file may add a save-as target.
 */
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFDecrypt", TitleResource = "ActivityTitlePDFDecrypt", CategoryResource = "CategoryCrypto", KeywordsResource = "KeywordsPDFDecrypt", HelpId = 1004205)]
    [Activity(Id = "decrypt", BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(DecryptBinder))]
    public class DecryptActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (DecryptBinder)args.Binder;

            // Called with no format arguments, so this resource must contain no placeholders, or
            // AppendFormat throws FormatException.
            description.AppendFormat(R.ActivitySDPDFDecryptPDF);

            // This check and its negation below cover every case, so exactly one of the session
            // fragment or the file fragments is written.
            if (binder.UseSession)
            {
                description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
            }
            if (!binder.UseSession)
            {
                if (binder.PDFSessionType == PDFSessionType.ExistingFile)
                {
                    description.AppendFormat(R.ActivityExistingPDF, binder.ExistingPDF);
                    // Only SaveAs adds a destination; any other end-of-session choice leaves just
                    // the existing-file fragment.
                    if(binder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                    {
                        description.AppendFormat(R.ActivitySDEndSessionSaveAs, binder.PDFDestination);
                    }
                }else
                {
                    description.AppendFormat(R.ActivityNewPDF, binder.NewPDF);
                }
            }
        }

        #endregion
    }
}

/*
 * Builds the step summary for PDF encryption, registered as "encrypt" for the PDFFile action with
 * EncryptBinder supplying the settings. DescribeStep writes, in order, a fixed intro and the
 * encryption level. Then come optional print and change permissions, and finally the document
 * source: a session name, an existing file or a new PDF.
 */
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
	[Activity(Id = "encrypt", BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(EncryptBinder))]
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFEncrypt", TitleResource = "ActivityTitlePDFEncrypt", CategoryResource = "CategoryCrypto", KeywordsResource = "KeywordsPDFEncrypt", HelpId = 1004207)]
    public class EncryptActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (EncryptBinder)args.Binder;
            // Called with no format arguments, so this resource must contain no placeholders, or
            // AppendFormat throws FormatException.
            description.AppendFormat(R.ActivitySDPDFEncryptPDF);
            description.AppendFormat(R.ActivitySDPDFEncryptionLevel, binder.EncryptionLevel.ToString());
            // IsSetPermission alone decides this, and both permission fragments are written
            // together or not at all.
            if (binder.IsSetPermission)
            {
                description.AppendFormat(R.ActivitySDPDFPrintAllow, binder.PrintAllow.ToString());
                description.AppendFormat(R.ActivitySDPDFChangeAllow, binder.ChangeAllow.ToString());
            }
            if (binder.UseSession)
            {
                description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
            }
            if (!binder.UseSession)
            {
                // Outside a session, ExistingFile names the source file and adds a save-as target
                // only for SaveAs. Any other session type is described through NewPDF.
                if (binder.PDFSessionType == PDFSessionType.ExistingFile)
                {
                    description.AppendFormat(R.ActivityExistingPDF, binder.ExistingPDF);
                    if (binder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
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

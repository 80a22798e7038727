/*
 * Describes a text search-and-replace step on a PDF, registered as "replace" for the PDFFile
 * action with ReplaceTextBinder as its settings. DescribeStep writes the search and replacement
 * text, an optional occurrence and optional font details. Last comes the document source: a
 * session, an existing file with an optional save-as target, or a new PDF.
 */
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFReplaceText", TitleResource = "ActivityTitlePDFReplaceText", CategoryResource = "CategoryPDFText", KeywordsResource = "KeywordsPDFReplaceText", HelpId = 1004217)]
    [Activity(Id = "replace", BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(ReplaceTextBinder))]
    public class ReplaceTextActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (ReplaceTextBinder)args.Binder;
            description.AppendFormat(R.ActivitySDPDFReplace,binder.SearchText, binder.ReplaceText);
            // Occurance is a string, and a null or empty value means no occurrence fragment is
            // written.
            if (!string.IsNullOrEmpty(binder.Occurance))
            {
                description.AppendFormat(R.ActivitySDPDFReplaceOccurance,binder.Occurance);
            }

            if(binder.IsSetFont)
            {
                // Uses ColorForground and ColorBackground in the shared TextFormate resource, in
                // the order font, size, foreground, background.
                description.AppendFormat(R.TextFormate, binder.Font,binder.Size,binder.ColorForground,binder.ColorBackground);
            }

            if (binder.UseSession)
            {
                description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
            }
            if (!binder.UseSession)
            {
                // Outside a session, ExistingFile adds ExistingPDF, plus PDFDestination only for
                // SaveAs. Any other PDFSessionType falls to NewPDF.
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

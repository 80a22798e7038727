/*
 * Describes a step that ends a PDF session, registered as "save" for the PDFFile action with
 * SaveBinder as its settings. DescribeStep states how the session is closed, then names the
 * session.
 */
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFSave", TitleResource = "ActivityTitlePDFSave", CategoryResource = "CategoryPDFSession", KeywordsResource = "KeywordsPDFSave", HelpId = 1004229)]
    [Activity(Id = "save", BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(SaveBinder))]
    public class SaveActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (SaveBinder)args.Binder;
            // The three PDFEndSessionSaveMini checks are separate ifs on one value, so at most one
            // save fragment appears. Only SaveAs includes PDFDestination.
            if (binder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.DoNotSave)
            {
                description.AppendFormat(R.ActivitySDEndSessionDoNotSave);
            }
            if (binder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.Save)
            {
                description.AppendFormat(R.ActivitySDPDFSavePDF);
            }
            if (binder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
            {
                description.AppendFormat(R.ActivitySDPDFSaveAsPDF,binder.PDFDestination);
            }
            // The session name is always appended, with no UseSession check, even when the save
            // mode matched none of the cases above.
            description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
        }

        #endregion
    }
}

/*
 * Describes the PDF insert activity. DescribeStep appends to the shared builder where pages are
 * inserted, which pages come from the source port, and then which document is changed, either a
 * named session or a file.
 */
namespace BelveNex.Plugins.File.Activities.PDFAction
{
    using BelveNex.Plugins.File.Actions;
    using BelveNex.Plugins.File.Binders.PDFFile;
    using BelveNex.Resources.Plugins.File;

    using System;
    using System.Text;

    [Activity(Id = "insert", BelongsTo = typeof(PDFFile), BinderType = typeof(InsertBinder))]
    [ActivityMetadata(
        ResourceClass = typeof(R)//use the local Resource Class reference (maps to R.resx
        , LabelResource = "ActivityLabelPDFInsert"//Index to the string that will be displayed on the canvas
        , TitleResource = "ActivityTitlePDFInsert"//Index to the string for the ActivityTitle
        , CategoryResource = "CategoryPDFPage"//Index to the string for the category to place the activity in the ribbon
        , KeywordsResource = "KeywordsPDFInsert"
        , HelpId = 1004215
        )]
    public class InsertActivity : ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder describeStepBuilder = args.Builder;
            InsertBinder insertBinder = (InsertBinder)args.Binder;

            // The insert position is always written first, before the page selection and the
            // target.
            describeStepBuilder.AppendFormat(R.ActivitySDPDFInsertAt, insertBinder.StartPageNo);

            // Custom names both the page numbers and the source, while All names just the source.
            // The two checks exclude each other, and any other PageType skips this part.
            if (insertBinder.PageType == PageType.Custom)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDPDFInsertAtFile, insertBinder.PageNo, insertBinder.PDFSourcePort);
            }
            if (insertBinder.PageType == PageType.All)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDPDFInsertALLFile, insertBinder.PDFSourcePort);
            }

            // Without a session the target depends on PDFSessionType. An existing file is named,
            // with a save-as destination appended only when PDFEndSessionSaveMini is SaveAs;
            // otherwise the new PDF is named.
            if (insertBinder.UseSession)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDCreateSession, insertBinder.SessionName);
            }
            else
            {
                if (insertBinder.PDFSessionType == PDFSessionType.ExistingFile)
                {
                    describeStepBuilder.AppendFormat(R.ActivityExistingPDF, insertBinder.ExistingPDF);
                    if (insertBinder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                    {
                        describeStepBuilder.AppendFormat(R.ActivitySDEndSessionSaveAs, insertBinder.PDFDestination);
                    }
                }
                else
                {
                    describeStepBuilder.AppendFormat(R.ActivityNewPDF, insertBinder.NewPDF);
                }
            }

        }

        #endregion
    }
}

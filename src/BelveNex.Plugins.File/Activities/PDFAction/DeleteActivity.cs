namespace BelveNex.Plugins.File.Activities.PDFAction
{
    using BelveNex.Plugins.File.Actions;
    using BelveNex.Plugins.File.Binders.PDFFile;
    using BelveNex.Resources.Plugins.File;

    using System;
    using System.Text;

    [Activity(Id = "delete", BelongsTo = typeof(PDFFile), BinderType = typeof(DeleteBinder))]
    [ActivityMetadata(
        ResourceClass = typeof(R)//use the local Resource Class reference (maps to R.resx
        , LabelResource = "ActivityLabelPDFDelete"//Index to the string that will be displayed on the canvas
        , TitleResource = "ActivityTitlePDFDelete"//Index to the string for the ActivityTitle
        , CategoryResource = "CategoryPDFPage"//Index to the string for the category to place the activity in the ribbon
        , KeywordsResource = "KeywordsPDFDelete"
        , HelpId = 1004216
        )]
    public class DeleteActivity : ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder describeStepBuilder = args.Builder;
            DeleteBinder deleteBinder = (DeleteBinder)args.Binder;

            // The page number clause always comes first, whatever the session choice.
            describeStepBuilder.AppendFormat(R.ActivitySDPDFDeleteNew, deleteBinder.PageNo);

            // With a session, only the session name is given. The file and save details appear
            // only without one.
            if (deleteBinder.UseSession)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDCreateSession, deleteBinder.SessionName);
            }
            else
            {
                if (deleteBinder.PDFSessionType == PDFSessionType.ExistingFile)
                {
                    describeStepBuilder.AppendFormat(R.ActivityExistingPDF, deleteBinder.ExistingPDF);
                    // A save-as destination is described only for existing files. Other save
                    // choices add nothing.
                    if (deleteBinder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                    {
                        describeStepBuilder.AppendFormat(R.ActivitySDEndSessionSaveAs, deleteBinder.PDFDestination);
                    }
                }
                else
                {
                    // The new-PDF branch has no destination clause.
                    describeStepBuilder.AppendFormat(R.ActivityNewPDF, deleteBinder.NewPDF);
                }
            }
        }

        #endregion
    }
}

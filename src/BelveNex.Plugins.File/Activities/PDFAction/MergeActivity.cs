namespace BelveNex.Plugins.File.Activities.PDFAction
{
    using BelveNex.Plugins.File.Actions;
    using BelveNex.Plugins.File.Binders.PDFFile;
    using BelveNex.Resources.Plugins.File;

    using System.Text;

    /// <summary>
    /// DescribeStep casts args.Binder to MergeBinder, so BinderType must stay MergeBinder.
    /// </summary>
    [Activity(Id = "merge", BelongsTo = typeof(PDFFile), BinderType = typeof(MergeBinder))]
    [ActivityMetadata(
        ResourceClass = typeof(R)//use the local Resource Class reference (maps to R.resx
        , LabelResource = "ActivityLabelPDFMerge"//Index to the string that will be displayed on the canvas
        , TitleResource = "ActivityTitlePDFMerge"//Index to the string for the ActivityTitle
        , CategoryResource = "CategoryPDFPage"//Index to the string for the category to place the activity in the ribbon
        , KeywordsResource = "KeywordsPDFMerge"
        , HelpId = 1004232
        )]
    public class MergeActivity : ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder describeStepBuilder = args.Builder;
            MergeBinder mergeBinder = (MergeBinder)args.Binder;

            describeStepBuilder.AppendFormat(R.ActivitySDMerge, mergeBinder.MergePDF);

            // Same branching as the other PDF activities: a session hides the file details, and a
            // Save As destination is shown only for an existing file.
            if (mergeBinder.UseSession)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDCreateSession, mergeBinder.SessionName);
            }
            else
            {
                if (mergeBinder.PDFSessionType == PDFSessionType.ExistingFile)
                {
                    describeStepBuilder.AppendFormat(R.ActivityExistingPDF, mergeBinder.ExistingPDF);
                    if (mergeBinder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                    {
                        describeStepBuilder.AppendFormat(R.ActivitySDEndSessionSaveAs, mergeBinder.PDFDestination);
                    }
                }
                else
                {
                    describeStepBuilder.AppendFormat(R.ActivityNewPDF, mergeBinder.NewPDF);
                }
            }

        }

        #endregion
    }
}

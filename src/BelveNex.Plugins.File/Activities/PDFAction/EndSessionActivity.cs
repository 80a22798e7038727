namespace BelveNex.Plugins.File.Activities.PDFAction
{
    using BelveNex.Plugins.File.Actions;
    using BelveNex.Plugins.File.Binders.PDFFile;
    using BelveNex.Resources.Plugins.File;

    using System;
    using System.Text;

    [ActivityMetadata(
        ResourceClass = typeof(R)//use the local Resource Class reference (maps to R.resx
        , LabelResource = "ActivityLabelPDFEndSession"//Index to the string that will be displayed on the canvas
        , TitleResource = "ActivityTitleEndSession"//Index to the string for the ActivityTitle
        , CategoryResource = "CategoryPDFSession"//Index to the string for the category to place the activity in the ribbon
        , KeywordsResource = "KeywordsPDFEndSession"
        , HelpId = 1004208
        )]
    [Activity(Id = "end_session", BelongsTo = typeof(PDFFile), BinderType = typeof(EndSessionBinder))]
    public class EndSessionActivity : ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder describeStepBuilder = args.Builder;
            // The cast holds because the Activity attribute names EndSessionBinder as the binder
            // type.
            EndSessionBinder endSessionBinder = (EndSessionBinder)args.Binder;

            describeStepBuilder.AppendFormat(
                R.ActivitySDEndSession,
                endSessionBinder.SessionName);
            // Only DoNotSave and SaveAs add a suffix; any other save option leaves the session
            // line as it is.
            if (endSessionBinder.PDFEndSessionSave == PDFEndSessionSave.DoNotSave)
            {
                // No arguments are passed, yet the resource is still parsed as a format string, so
                // any literal brace in it must be doubled or this throws.
                describeStepBuilder.AppendFormat(R.ActivitySDEndSessionDoNotSave);
            }
            if (endSessionBinder.PDFEndSessionSave == PDFEndSessionSave.SaveAs)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDEndSessionSaveAs, endSessionBinder.PDFDestination);
            }

        }

        #endregion
    }
}

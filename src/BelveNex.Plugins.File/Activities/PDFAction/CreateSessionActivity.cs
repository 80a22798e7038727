namespace BelveNex.Plugins.File.Activities.PDFAction
{
    using BelveNex.Plugins.File.Actions;
    using BelveNex.Plugins.File.Binders.PDFFile;
    using BelveNex.Resources.Plugins.File;

    using System;
    using System.Text;

    [ActivityMetadata(
        ResourceClass = typeof(R)//use the local Resource Class reference (maps to R.resx
        , LabelResource = "ActivityLabelPDFCreateSession"//Index to the string that will be displayed on the canvas
        , TitleResource = "ActivityTitleCreateSession"//Index to the string for the ActivityTitle
        , CategoryResource = "CategoryPDFSession"//Index to the string for the category to place the activity in the ribbon
        , KeywordsResource = "KeywordsPDFCreateSession"
        , CreatesSession = true
        , HelpId = 1004204
        )]
    [Activity(Id = "create_session", BelongsTo = typeof(PDFFile), BinderType = typeof(CreateSessionBinder))]
    public class CreateSessionActivity : ActivityInfo
    {
        #region Methods

        /// <summary>
        /// The sentence names either the existing or the new PDF, then always ends with the session
        /// name.
        /// </summary>
        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder describeStepBuilder = args.Builder;
            CreateSessionBinder createSessionBinder = (CreateSessionBinder)args.Binder;

            // Only ExistingFile uses the existing-PDF wording. Every other session type is
            // described as a new PDF.
            if (createSessionBinder.PDFSessionType == PDFSessionType.ExistingFile)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDCreateSessionExistingPDF,
                    createSessionBinder.ExistingPDF);
            }
            else
            {
                describeStepBuilder.AppendFormat(R.ActivitySDCreateSessionNewPDF,
                    createSessionBinder.NewPDF);
                // The already-exists note applies only to the new-PDF branch.
                if (createSessionBinder.PDFExist)
                {
                    // AppendFormat with no arguments still parses the resource as a format string,
                    // so any literal braces in it must be doubled or it throws FormatException.
                    describeStepBuilder.AppendFormat(R.pdfExistActivity);
                }
            }
            // The session name clause is added after both branches, so it always closes the
            // sentence.
            describeStepBuilder.AppendFormat(R.ActivitySDCreateSession, createSessionBinder.SessionName);
        }

        #endregion
    }
}

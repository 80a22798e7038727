/*
 * Builds the step description for the PDF extract activity. DescribeStep reads the ExtractBinder
 * settings and appends resource-formatted fragments to the shared builder in a fixed order: first
 * what is extracted and where it goes, then a page range for page extraction, and last the source
 * PDF.
 */
namespace BelveNex.Plugins.File.Activities.PDFAction
{
    using BelveNex.Plugins.File.Actions;
    using BelveNex.Plugins.File.Binders.PDFFile;
    using BelveNex.Resources.Plugins.File;

    using System;
    using System.Text;

    /// <summary>
    /// BinderType names ExtractBinder, and DescribeStep casts args.Binder to that type; any other
    /// binder there would make the cast throw InvalidCastException.
    /// </summary>
    [ActivityMetadata(
        ResourceClass = typeof(R)//use the local Resource Class reference (maps to R.resx
        , LabelResource = "ActivityLabelPDFExtract"//Index to the string that will be displayed on the canvas
        , TitleResource = "ActivityTitlePDFExtract"//Index to the string for the ActivityTitle
        , CategoryResource = "CategoryPDFManipulation"//Index to the string for the category to place the activity in the ribbon
        , KeywordsResource = "KeywordsPDFExtract"
        , HelpId = 1004209
        )]
    [Activity(Id = "extract", BelongsTo = typeof(PDFFile), BinderType = typeof(ExtractBinder))]
    public class ExtractActivity : ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder describeStepBuilder = args.Builder;
            ExtractBinder extractBinder = (ExtractBinder)args.Binder;

            // Each extraction mode is tested separately, so at most one of these four fragments is
            // appended. Text extraction names the result variable, and the other modes name the
            // destination.
            if (extractBinder.ExtractPDF == ExtractPDF.Text)
                describeStepBuilder.AppendFormat(R.ActivitySDPDFExtractTextString, extractBinder.ResultVariable);

            if (extractBinder.ExtractPDF == ExtractPDF.Image)
                describeStepBuilder.AppendFormat(R.ActivitySDPDFExtractImageFormate, extractBinder.PDFDestinationExtract);

            if (extractBinder.ExtractPDF == ExtractPDF.Page)
                describeStepBuilder.AppendFormat(R.ActivitySDPDFExtractPages, extractBinder.PDFDestinationExtract);

            if (extractBinder.ExtractPDF == ExtractPDF.TextFile)
                describeStepBuilder.AppendFormat(R.ActivitySDPDFExtractTextFile, extractBinder.PDFDestinationExtract);

            // The page range is described only for page extraction, and only for the All or Custom
            // page types; any other PageType adds nothing here.
            if (extractBinder.ExtractPDF == ExtractPDF.Page)
            {
                if (extractBinder.PageType == PageType.All)
                {
                    describeStepBuilder.AppendFormat(R.ActivitySDPDFExtractFromPageAll);
                }
                if (extractBinder.PageType == PageType.Custom)
                {
                    describeStepBuilder.AppendFormat(R.ActivitySDPDFFromExtractPage, extractBinder.PageNo);
                }
            }

            // A session step names the session; otherwise the path of the existing PDF is shown.
            if (extractBinder.UseSession)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDCreateSession, extractBinder.SessionName);
            }
            else // Existing file
            {
                describeStepBuilder.AppendFormat(R.ActivityExistingPDF, extractBinder.ExistingPDF);
            }
        }

        #endregion
    }
}

/*
 * Describes the PDF stamp activity. DescribeStep appends fragments to the shared builder, driven
 * by the StampBinder: first the stamp content by StampType, then its styling, its position, the
 * pages it covers and finally the target document. The appends run in the order the sentence
 * reads, so moving a block reorders the description.
 */
namespace BelveNex.Plugins.File.Activities.PDFAction
{
    using BelveNex.Plugins.File.Actions;
    using BelveNex.Plugins.File.Binders.PDFFile;
    using BelveNex.Resources.Plugins.File;

    using System;
    using System.Text;

    [Activity(Id = "stamp", BelongsTo = typeof(PDFFile), BinderType = typeof(StampBinder))]
    [ActivityMetadata(
        ResourceClass = typeof(R)//use the local Resource Class reference (maps to R.resx
        , LabelResource = "ActivityLabelPDFStamp"//Index to the string that will be displayed on the canvas
        , TitleResource = "ActivityTitleStamp"//Index to the string for the ActivityTitle
        , CategoryResource = "CategoryPDFManipulation"//Index to the string for the category to place the activity in the ribbon
        , KeywordsResource = "KeywordsPDFStamp"
        , HelpId = 1004221
        )]
    public class StampActivity : ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder describeStepBuilder = args.Builder;
            StampBinder stampBinder = (StampBinder)args.Binder;

            // Text, image and template-PDF stamps each get their own content fragment; a StampType
            // matching none of them adds no content line.
            if (stampBinder.StampType == StampType.Text)
                describeStepBuilder.AppendFormat(R.ActivitySDStampTextString, stampBinder.StampText);

            if (stampBinder.StampType == StampType.ImageStamp)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDStampImageString, stampBinder.ImageFile);
            }

            if (stampBinder.StampType == StampType.TemplatePDF)
                describeStepBuilder.AppendFormat(R.ActivitySDStampPDFString, stampBinder.PDFFile);

            // Styling is checked by StampType a second time rather than inside the blocks above,
            // so content for every type is written before any styling. Template PDFs have no
            // styling fragment.
            if (stampBinder.StampType == StampType.Text)
                describeStepBuilder.AppendFormat(
                    R.ActivitySDStampTextFont,
                    stampBinder.Font, stampBinder.Size, stampBinder.ColorForground, stampBinder.ColorBackground);

            if (stampBinder.StampType == StampType.ImageStamp)
                describeStepBuilder.AppendFormat(R.ActivitySDStampImageSize, stampBinder.Width, stampBinder.Height);

            // Position is shown for every stamp type, with Top passed before Left into the
            // resource format.
            describeStepBuilder.AppendFormat(R.ActivitySDStampPostion, stampBinder.Top, stampBinder.Left);

            // All and Custom exclude each other here; Custom passes PageNo into the format.
            if (stampBinder.PageType == PageType.All)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDStampAllpage);
            }
            if (stampBinder.PageType == PageType.Custom)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDStampCustompage, stampBinder.PageNo);
            }

            // Without a session, an existing file is named and its save-as destination follows
            // only for SaveAs; otherwise the new PDF is named.
            if (stampBinder.UseSession)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDCreateSession, stampBinder.SessionName);
            }
            else // Create or Use Existing PDF  
            {
                if (stampBinder.PDFSessionType == PDFSessionType.ExistingFile)
                {
                    describeStepBuilder.AppendFormat(R.ActivityExistingPDF, stampBinder.ExistingPDF);
                    if (stampBinder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                    {
                        describeStepBuilder.AppendFormat(R.ActivitySDEndSessionSaveAs, stampBinder.PDFDestination);
                    }
                }
                else
                {
                    describeStepBuilder.AppendFormat(R.ActivityNewPDF, stampBinder.NewPDF);
                }
            }

        }

        #endregion Methods
    }
}

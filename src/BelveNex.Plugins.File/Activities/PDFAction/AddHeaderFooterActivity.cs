/*
 * Describes a PDF header or footer step in two halves, written in order. The first half names
 * either the text with its font, size and colors or the image file, then the margin used for
 * placement. The second half names the session or, without one, the existing or new PDF and an
 * optional save-as target.
 */
using BelveNex.Common.Logging;
using BelveNex.Common.ModuleDefinitions;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Resources.Plugins.File;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    /// <summary>
    /// Defines the activity properties for the AddHeaderFooterActivity activity.
    /// </summary>
    [ActivityAttribute(Id = "header_footer", BelongsTo = typeof(PDFFile), BinderType = typeof(AddHeaderFooterBinder))]
    [Plugins.ActivityMetadata(
        ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFAddHeader",
        TitleResource = "ActivityTitleAddHeader", HelpId = 1004201,
        KeywordsResource = "KeywordsPDFAddHeader", CategoryResource = "CategoryPDFManipulation")]
    public class AddHeaderFooterActivity : ActivityInfo
    {
        /// <summary>
        /// Builds the activity's visual description.
        /// </summary>
        /// <param name="args"></param>
        public override void DescribeStep(DescribeStepArgs args)
        {
            var builder = args.Builder;
            AddHeaderFooterBinder buffer = (AddHeaderFooterBinder)args.Binder;

            // Header and Footer are tested with separate ifs, so a value that is neither adds no
            // header or footer text and only the document part below.
            if (buffer.HeaderFooter == HeaderFooter.Header)
            {
                // Text and Image are separate checks, and the margin sentence after them is added
                // for the header even when the type is neither.
                if (buffer.HeaderFooterType == HeaderFooterType.Text)
                {
                    builder.AppendFormat(R.ActivitySDHeaderString, buffer.HeaderText);
                    // The same TextFormate template formats font, size, foreground and background
                    // for both header and footer.
                    builder.AppendFormat(R.TextFormate, buffer.Font, buffer.Size, buffer.ColorForground,
                                         buffer.ColorBackground);
                }
                if (buffer.HeaderFooterType == HeaderFooterType.Image)
                {
                    builder.AppendFormat(R.ActivitySDHeaderImage, buffer.ImageFile);
                }
                // Header placement is described by CenterMargin, while the footer branch uses
                // BottomMargin.
                builder.AppendFormat(R.HeaderMarginPositon, buffer.CenterMargin);
            }
            if (buffer.HeaderFooter == HeaderFooter.Footer)
            {
                if (buffer.HeaderFooterType == HeaderFooterType.Text)
                {
                    // The footer template is filled from HeaderText, the same field the header
                    // branch reads.
                    builder.AppendFormat(R.ActivitySDFooterString, buffer.HeaderText);
                    builder.AppendFormat(R.TextFormate, buffer.Font, buffer.Size, buffer.ColorForground,
                                         buffer.ColorBackground);
                }
                if (buffer.HeaderFooterType == HeaderFooterType.Image)
                {
                    builder.AppendFormat(R.ActivitySDFooterImage, buffer.ImageFile);
                }
                builder.AppendFormat(R.FooterMarginPositon, buffer.BottomMargin);
            }

            // UseSession and its negation make the session sentence and the file sentences
            // mutually exclusive.
            if (buffer.UseSession)
            {
                builder.AppendFormat(R.ActivitySDCreateSession, buffer.SessionName);
            }

            if (!buffer.UseSession)
            {
                // Any session type other than ExistingFile is described as a new PDF.
                if (buffer.PDFSessionType == PDFSessionType.ExistingFile)
                {
                    builder.AppendFormat(R.ActivityExistingPDF, buffer.ExistingPDF);
                    // A save-as destination is mentioned only for an existing file and only when
                    // SaveAs is chosen.
                    if (buffer.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                    {
                        builder.AppendFormat(R.ActivitySDEndSessionSaveAs, buffer.PDFDestination);
                    }
                }
                else
                {
                    builder.AppendFormat(R.ActivityNewPDF, buffer.NewPDF);
                }
            }
        }
    }
}

/*
 * Produces the readable summary of a PDF creation step. The attributes register the class as
 * "create" for the PDFFile action, with CreateBinder holding its settings. DescribeStep reads that
 * binder and appends localized fragments to the builder passed in args.
 */
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFCreate", TitleResource = "ActivityTitlePDFCreate", CategoryResource = "CategoryPDFManipulation", KeywordsResource = "KeywordsPDFCreate", HelpId = 1004203)]
    [Activity(Id = "create", BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(CreateBinder), DefaultAttribute = "TEXT")]
    public class CreateActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (CreateBinder)args.Binder;
            // The four ConvertFrom checks are separate ifs on one value, so at most one source
            // fragment is written. Only Text and File add font details when IsSetFont is true; the
            // HTML modes never do.
            if(binder.ConvertFrom == ConvertFrom.Text)
            {
                description.AppendFormat(R.ActivitySDCreatePDFText, binder.PDFDestination, binder.PDFText);
                if(binder.IsSetFont)
                {
                    description.AppendFormat(R.TextFormate, binder.Font, binder.Size, binder.ColorForgroundFont, binder.ColorBackgroundFont);
                }
            }
            if(binder.ConvertFrom == ConvertFrom.HTMLText)
            {
                description.AppendFormat(R.CreatePDFTExtHTML, binder.PDFDestination, binder.PDFText);
            }
            if(binder.ConvertFrom == ConvertFrom.File)
            {
                description.AppendFormat(R.ActivitySDCreatePDFFile, binder.PDFDestination, binder.PDFSource);
                if (binder.IsSetFont)
                {
                    description.AppendFormat(R.TextFormate, binder.Font, binder.Size, binder.ColorForgroundFont, binder.ColorBackgroundFont);
                }
            }
            if(binder.ConvertFrom == ConvertFrom.HTMLFile)
            {
                // HTMLFile uses the same resource as File, so the two file modes differ only by
                // the font fragment.
                description.AppendFormat(R.ActivitySDCreatePDFFile, binder.PDFDestination, binder.PDFSource);
            }
            // Written for every ConvertFrom value, even one that matches no branch. For Text with
            // IsSetFont true, the output is the text fragment, then the font fragment, then this
            // margin fragment.
            description.AppendFormat(R.ActivitySDCreatePDFPAgeMargin, binder.LeftMargin, binder.CenterMargin, binder.Width, binder.Height);
        }

        #endregion
    }
}

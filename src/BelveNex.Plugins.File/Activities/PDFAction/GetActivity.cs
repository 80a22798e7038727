/*
 * Describes a step that reads AcroForm fields from a PDF into a dataset, registered as "get" for
 * the PDFFile action with GetBinder as its settings. The summary names the selected fields, the
 * target dataset, and the session or existing file the form is read from.
 */
using System.Linq;
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFAcroFormGet", TitleResource = "ActivityTitlePDFAcroFormGet", CategoryResource = "CategoryAcroForm", KeywordsResource = "KeywordsPDFAcroFormGet", HelpId = 1004212)]
    [Activity(Id = "get", BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(GetBinder))]
    public class GetActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (GetBinder)args.Binder;
            // All and FieldName are checked separately; any other AcroFormFileds value writes no
            // field fragment.
            if (binder.AcroFormFileds == AcroFormFileds.All)
            {
                description.AppendFormat(R.ActivitySDPDFDeleteGetField); 
            }

            if (binder.AcroFormFileds == AcroFormFileds.FieldName)
            {
                description.AppendFormat(R.ActivitySDPDFDeleteGetFieldName, binder.FieldName); 
            }

            // Written for every field selection, between the field fragment and the source
            // fragment.
            description.AppendFormat(R.ActivitySDPDFDeleteGetFieldDataset, binder.Dataset);

            if (binder.UseSession)
            {
                description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
            }
            // There is no new-PDF or save-as branch here: without a session only ExistingPDF is
            // described.
            if (!binder.UseSession)
            {
                description.AppendFormat(R.ActivityExistingPDF, binder.ExistingPDF);
            }
        }
        #endregion
    }
}

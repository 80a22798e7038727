/*
 * Describes a step that puts PDF document information into a dataset, registered as "get_info" for
 * the PDFFile action with GetInfoBinder as its settings. DescribeStep appends the dataset fragment
 * and then exactly one source fragment. That is the session name when UseSession is true, else the
 * existing PDF path.
 */
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFGetInfo", TitleResource = "ActivityTitlePDFGetInfo", CategoryResource = "CategoryPDFManipulation", KeywordsResource = "KeywordsPDFGetInfo", HelpId = 1004213)]
    [Activity(Id = "get_info", BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(GetInfoBinder))]
    public class GetPDFInformationActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (GetInfoBinder)args.Binder;
            description.AppendFormat(R.CrateAndPopulateDatasetPDfInfo, binder.Dataset);
            if(binder.UseSession)
            {
                description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
            }
            // Without a session only ExistingPDF is described; no new-PDF or save-as fragment is
            // ever added.
            if (!binder.UseSession)
            {
                description.AppendFormat(R.ActivityExistingPDF, binder.ExistingPDF);
            }
        }

        #endregion
    }
}

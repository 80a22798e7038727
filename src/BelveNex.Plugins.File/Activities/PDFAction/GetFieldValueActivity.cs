/*
 * Describes a step that reads one AcroForm field value from a PDF into a variable. It is
 * registered as "get_value" for the PDFFile action, with GetFieldValueBinder as its settings. The
 * summary gives the field and the result variable, then the session or existing file being read.
 */
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [Activity(Id = "get_value", BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(GetFieldValueBinder))]
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelGetFieldValue", TitleResource = "ActivityTitleGetFieldValue", CategoryResource = "CategoryAcroForm", KeywordsResource = "KeywordsGetFieldValue", HelpId = 1004211)]
    public class GetFieldValueActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (GetFieldValueBinder)args.Binder;

            // FieldName and ResultVariable fill the first and second placeholders of one resource
            // string, in that order.
            description.AppendFormat(R.ActivitySDPDFGetFieldValue, binder.FieldName,binder.ResultVariable);
            if (binder.UseSession)
            {
                description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
            }
            // Without a session only ExistingPDF is described; no new-PDF or save-as fragment is
            // added.
            if (!binder.UseSession)
            {
                description.AppendFormat(R.ActivityExistingPDF, binder.ExistingPDF);
            }
        }

        #endregion
    }
}

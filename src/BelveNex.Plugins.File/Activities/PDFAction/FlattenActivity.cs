/*
 * Describes a step that flattens AcroForm fields of a PDF, registered under the id "disable" for
 * the PDFFile action with FlattenBinder as its settings. DescribeStep first states which fields
 * are affected, then where the document comes from.
 */
using System.Linq;
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFAcroFormFlatten", TitleResource = "ActivityTitlePDFAcroFormFlatten", CategoryResource = "CategoryAcroForm", KeywordsResource = "KeywordsPDFAcroFormFlatten", HelpId = 1004206)]
    [Activity(Id = "disable", BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(FlattenBinder))]
    public class FlattenActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (FlattenBinder)args.Binder;

            // AcroFormFileds is compared with All and FieldName in separate ifs. A value equal to
            // neither writes no field fragment, and only the FieldName case includes
            // binder.FieldName.
            if (binder.AcroFormFileds == AcroFormFileds.All)
            {
                description.AppendFormat(R.FlattenAllFields); 
            }

            if (binder.AcroFormFileds == AcroFormFileds.FieldName)
            {
                description.AppendFormat(R.FlattenSpecificFields, binder.FieldName); 
            }

            if (binder.UseSession)
            {
                description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
            }
            // Outside a session, the source is an existing file or else a new PDF. The existing
            // file is followed by a save-as destination when PDFEndSessionSaveMini is SaveAs.
            if (!binder.UseSession)
            {
                if(binder.PDFSessionType == PDFSessionType.ExistingFile)
                {
                    description.AppendFormat(R.ActivityExistingPDF, binder.ExistingPDF);
                    if (binder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                    {
                        description.AppendFormat(R.ActivitySDEndSessionSaveAs, binder.PDFDestination);
                    }
                }else
                {
                    description.AppendFormat(R.ActivityNewPDF, binder.NewPDF);
                }
            }
        }

        #endregion
    }
}

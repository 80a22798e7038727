/*
 * Registers the add-annotation activity under the PDF file action, with AddAnnotationBinder as its
 * binder. It describes a step as the annotation type and page, followed by either the session name
 * or the existing PDF path.
 */
using System.Text;
using System.Xml.Serialization;

using BelveNex.Core;
using BelveNex.Core.Attributes;
using BelveNex.Core.AMX;
using R = BelveNex.Resources.Plugins.File.R;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.PDFFile;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [ActivityMetadata(
    ResourceClass = typeof(R),
    LabelResource = "ActivityLabelPDFAddAnnotation",
    TitleResource = "ActivityTitlePDFAddAnnotation",
    CategoryResource = "CategoryPDFAnnotations",
    KeywordsResource = "KeywordsAddAnnotation",
    HelpId = 1004226)]
    [ActivityAttribute(
        Id = "add_annotation", BelongsTo = typeof(Actions.PDFFile), BinderType = typeof(AddAnnotationBinder))]
    public class AddAnnotationActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder s = args.Builder;

            AddAnnotationBinder binder = (AddAnnotationBinder)args.Binder;
            // AnnotationType is formatted by its enum member name, such as FreeText.
            s.AppendFormat(R.ActivityPDFAddAnotationStep, binder.AnnotationType, binder.PageNo);

            // Appends a single space so the source sentence that follows does not run into the
            // first one.
            s.AppendFormat(" ");

            // UseSession picks the session wording; otherwise the existing PDF path is shown.
            // Never both.
            if (binder.UseSession)
                s.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
            else
                s.AppendFormat(R.ActivityExistingPDF, binder.ExistingPDF);
        }
    }
}

/*
 * Registers the delete-annotations activity under the PDF file action, with DeleteAnnotationBinder
 * as its binder. It describes a step in two parts: which annotations are removed, then which pages
 * are affected.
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
    LabelResource = "ActivityLabelPDFDeleteAnnotations",
    TitleResource = "ActivityTitlePDFDeleteAnnotations",
    CategoryResource = "CategoryPDFAnnotations",
    KeywordsResource = "KeywordsPDFAnnotations",
    HelpId = 1004227)]
    [ActivityAttribute(
        Id = "delete_annotation", BelongsTo = typeof(Actions.PDFFile), BinderType = typeof(DeleteAnnotationBinder))]
    public class DeletePDFAnnotationsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder s = args.Builder;

            DeleteAnnotationBinder binder = (DeleteAnnotationBinder)args.Binder;
            // Only the All and AnnotTitle choices add text, and any other RemoveAnnotations value
            // leaves this part out. The title form names both the annotation title and the
            // annotation type.
            if (binder.RemoveAnnotationType == RemoveAnnotations.All)
            {
                s.AppendFormat(R.ActivitySDPDFRemoveAnnotations, binder.AnnotationType);
            }
            else if (binder.RemoveAnnotationType == RemoveAnnotations.AnnotTitle)
            {
                s.AppendFormat(R.ActivitySDPDFRemoveCustomAnnotation, binder.AnnotationTitle, binder.AnnotationType);
            }

            // Pages follow the same pattern: All adds the all-pages fragment, Custom formats
            // PageNo into its fragment, and any other PageType adds nothing.
            if (binder.PageType == PageType.All)
            {
                s.AppendFormat(R.ActivitySDPDFDeleteAnnotationAllPages);
            }
            else if (binder.PageType == PageType.Custom)
            {
                s.AppendFormat(R.ActivitySDPDFDeleteAnnotationCustomPage, binder.PageNo);
            }
        }
    }
}

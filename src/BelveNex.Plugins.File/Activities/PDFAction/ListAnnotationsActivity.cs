/*
 * Registers the list-annotations activity under the PDF file action, with ListAnnotationsBinder as
 * its binder. It describes a step as the dataset to fill, then the pages covered, then the PDF
 * source.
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
    LabelResource = "ActivityLabelListAnnotations",
    TitleResource = "ActivityTitleListAnnotations",
    CategoryResource = "CategoryPDFAnnotations",
    KeywordsResource = "KeywordsListAnnotations",
    HelpId = 1004228)]
    [ActivityAttribute(
        Id = "list_annotations", BelongsTo = typeof(Actions.PDFFile), BinderType = typeof(ListAnnotationsBinder))]
    public class ListAnnotationsActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder s = args.Builder;

            ListAnnotationsBinder binder = (ListAnnotationsBinder)args.Binder;

            // The dataset sentence always comes first; the page fragment and the source fragment
            // follow it in that order.
            s.AppendFormat(R.CreateAndPopulateDatasetListAnnotations, binder.Dataset);

            // Page text appears only for PageType All or Custom, and Custom formats PageNo into
            // its fragment.
            if (binder.PageType == PageType.All)
            {
                s.AppendFormat(R.ActivitySDPDFListAnnotationsAllPages);
            }
            else if (binder.PageType == PageType.Custom)
            {
                s.AppendFormat(R.ActivitySDPDFListAnnotationCustomPages, binder.PageNo);
            }

            // Exactly one source fragment is added: the session name when UseSession is set,
            // otherwise the existing PDF path.
            if (binder.UseSession)
            {
                s.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
            }
            else
            {
                s.AppendFormat(R.ActivityExistingPDF, binder.ExistingPDF);
            }
        }
    }
}

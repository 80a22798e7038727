/*
 * Describes a step that splits a PDF into several files, registered as "split" for the PDFFile
 * action with SplitBinder as its settings. DescribeStep writes the split mode and the destination
 * folder, then either the session name or the existing PDF path.
 */
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using System;
using BelveNex.Plugins.File.Actions;
using System.IO.Compression;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [Activity(Id = "split", BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(SplitBinder))]
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFSplit", TitleResource = "ActivityTitleSplit", CategoryResource = "CategoryPDFPage", KeywordsResource = "KeywordsPDFSplit", HelpId = 1004220)]
    public class SplitActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (SplitBinder)args.Binder;
            // The four SplitType checks are separate ifs on one value, so at most one mode
            // fragment is written. Only Custom passes binder.Page, and any other value skips the
            // mode text.
            if(binder.SplitType == SplitType.Half)
            {
                description.AppendFormat(R.ActivitySDPDFSplitInHalf);
            }
            if (binder.SplitType == SplitType.Individual)
            {
                description.AppendFormat(R.ActivitySDPDFSplitInIndividual);
            }
            if (binder.SplitType == SplitType.EvenOdd)
            {
                description.AppendFormat(R.ActivitySDPDFSplitEvenOddOrder);
            }
            if (binder.SplitType == SplitType.Custom)
            {
                description.AppendFormat(R.ActivitySDPDFSplitCustomOrder,binder.Page);
            }

            // The destination folder fragment is written for every split mode.
            description.AppendFormat(R.ActivitySDPDFSplitFolder, binder.PDFDestinationSplitFolder);
            if (binder.UseSession)
            {
                description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName); 
            }
            // Exactly one source fragment follows, and there is no new-PDF case here.
            if (!binder.UseSession)
            {
                description.AppendFormat(R.ActivityExistingPDF, binder.ExistingPDF);
            }
        }

        #endregion
    }
}

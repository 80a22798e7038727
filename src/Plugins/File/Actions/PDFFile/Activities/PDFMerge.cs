namespace BelveNex.Plugins.File.Activities.PDFAction
{
    using BelveNex.Plugins.File.Actions;
    using BelveNex.Plugins.File.Binders.PDFFile;
    using BelveNex.Plugins.File.Resources;
    using BelveNex.Resources.Plugins.File;

    using System.Text;

    public class MergeActivity : ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder describeStepBuilder = args.Builder;
            MergeBinder mergeBinder = (MergeBinder)args.Binder;

            describeStepBuilder.AppendFormat(R.ActivitySDMerge, mergeBinder.MergePDF);

            if (mergeBinder.UseSession)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDCreateSession, mergeBinder.SessionName);
            }
            else
            {
                if (mergeBinder.PDFSessionType == PDFSessionType.ExistingFile)
                {
                    describeStepBuilder.AppendFormat(R.ActivityExistingPDF, mergeBinder.ExistingPDF);
                    if (mergeBinder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                    {
                        describeStepBuilder.AppendFormat(R.ActivitySDEndSessionSaveAs, mergeBinder.PDFDestination);
                    }
                }
                else
                {
                    describeStepBuilder.AppendFormat(R.ActivityNewPDF, mergeBinder.NewPDF);
                }
            }

        }

        #endregion
    }
}

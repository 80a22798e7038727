using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using Aspose.Pdf;
using BelveNex.Plugins.File.Actions;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    public class SaveActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (SaveBinder)args.Binder;
            if (binder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.DoNotSave)
            {
                description.AppendFormat(R.ActivitySDEndSessionDoNotSave);
            }
            if (binder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.Save)
            {
                description.AppendFormat(R.ActivitySDPDFSavePDF);
            }
            if (binder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
            {
                description.AppendFormat(R.ActivitySDPDFSaveAsPDF,binder.PDFDestination);
            }
            description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
        }

        #endregion
    }
}

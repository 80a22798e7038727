/*
 * Describes a step that fills AcroForm fields of a PDF, registered as "set" for the PDFFile action
 * with SetBinder as its settings. DescribeStep gathers field names and values from
 * binder.ListItems into two lists and writes them as comma-joined text. It then describes the
 * session or file the form is filled in.
 */
using System.Linq;
using System.Text;
using BelveNex.Core;
using BelveNex.Plugins.File.Binders.PDFFile;
using BelveNex.Plugins.File.Actions;
using System.Collections.Generic;
using System.IO.Compression;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    [ActivityMetadata(ResourceClass = typeof(BelveNex.Resources.Plugins.File.R), LabelResource = "ActivityLabelPDFAcroFormFill", TitleResource = "ActivityTitlePDFAcroFormFill", CategoryResource = "CategoryAcroForm", KeywordsResource = "KeywordsPDFAcroFormFill", HelpId = 1004210)]
    [Activity(Id ="set",BelongsTo = typeof(global::BelveNex.Plugins.File.Actions.PDFFile), BinderType = typeof(SetBinder))]
    public class SetActivity : global::BelveNex.Core.ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder description = args.Builder;
            var binder = (SetBinder)args.Binder;
            // Names and values are kept in parallel lists, so the nth name and the nth value come
            // from the same item. For items (Name, Alice) and (Age, 30), the fragment receives
            // "Name, Age" and "Alice, 30".
            var fieldNameList = new List<string>();
            var fieldValueList = new List<string>();
            foreach (var item in binder.ListItems)
            {
                fieldNameList.Add(item.FieldNames);
                fieldValueList.Add(item.FieldValues);
            }

            // Both lists grow once per item, so this is false only when ListItems is empty, and
            // then no field fragment is written.
            if (fieldValueList.Count > 0)
            {
                description.AppendFormat(R.ActivitySetfillValuesBinding, string.Join(", ", fieldNameList.ToArray()), string.Join(", ", fieldValueList.ToArray()));
            }

            if (binder.UseSession)
            {
                description.AppendFormat(R.ActivitySDCreateSession, binder.SessionName);
            }
            if (!binder.UseSession)
            {
                // Outside a session, ExistingFile adds ExistingPDF, plus PDFDestination for
                // SaveAs. Otherwise NewPDF is described.
                if (binder.PDFSessionType == PDFSessionType.ExistingFile)
                {
                    description.AppendFormat(R.ActivityExistingPDF, binder.ExistingPDF);
                    if (binder.PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                    {
                        description.AppendFormat(R.ActivitySDEndSessionSaveAs, binder.PDFDestination);
                    }
                }
                else
                {
                    description.AppendFormat(R.ActivityNewPDF, binder.NewPDF);
                }
            }
        }

        #endregion
    }
}

/*
 * Builds the one-line description of the dataset-to-CSV step, which belongs to FileAction and
 * takes its settings from DatasetToCSVBinder.
 */
using System;
using System.Text;
using BelveNex.Common.ComponentModel;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.File
{
    [ActivityMetadata(
        ResourceClass = typeof(R),
        LabelResource = "ActivityLabelDatasetTOCSV",
        TitleResource = "ActivityTitleDatasetTOCSV",
        CategoryResource = "CategoryFile",
        KeywordsResource = "KeywordsFileSystemCSVToDataset",
        HelpId = 1002888)]
    [Activity(
        Id = "dataset_to_csv",
        BelongsTo = typeof(FileAction),
        BinderType = typeof(DatasetToCSVBinder))]
    public class DatasetToCSVActivity : ActivityInfo
    {
        public override  void DescribeStep(DescribeStepArgs args)
        {
            DatasetToCSVBinder b = (DatasetToCSVBinder)args.Binder;
            StringBuilder sb = args.Builder;
            // Dataset, Source and the delimiter fill format slots 0, 1 and 2. The delimiter's
            // label is lowercased with the current culture before it is inserted.
            sb.AppendFormat(R.ActivitySDFileSaveDatasetToCSV, b.Dataset, b.Source, b.Delimiter.GetLabel().ToLower());
        }
    }
}

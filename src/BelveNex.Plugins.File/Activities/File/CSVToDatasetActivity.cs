/*
 * Builds the CSV-to-dataset step description: the source and the target dataset go through one
 * resource format, and a delimiter phrase follows.
 */
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using System.Text;

namespace BelveNex.Plugins.File.Activities.File
{
    [ActivityMetadata(
        ResourceClass = typeof(R),
        LabelResource = "ActivityLabelCSVToDataset", 
        TitleResource = "ActivityTitleCSVToDataset", 
        CategoryResource = "CategoryFile", 
        KeywordsResource = "KeywordsFileSystemCSVToDataset",
        HelpId = 1002821 
    )]

    [Activity(
        Id = "csv_to_dataset",
        BelongsTo = typeof(FileAction),
        BinderType = typeof(CSVToDatasetBinder)
    )]
    public class CSVToDatasetActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {

            // The `as` cast yields null unless args.Binder is a CSVToDatasetBinder.
            CSVToDatasetBinder binder = args.Binder as CSVToDatasetBinder;

            StringBuilder sb = args.Builder;

            sb.AppendFormat(R.ActivitySDFileSaveCSVtoDataset, binder.Source, binder.Dataset);

            // The delimiter is shown by its label in lower case, using the current culture's
            // casing rules.
            sb.AppendFormat(R.ActivitySDFileCSVDelimiter, binder.Delimiter.GetLabel().ToLower());

        }

    }



}

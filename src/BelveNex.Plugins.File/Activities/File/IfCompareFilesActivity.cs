/*
 * Describes the compare-files branch step. It names the two files, then gives either the kind of
 * comparison or, for hash comparisons, the checksum algorithm used.
 */
using System.Text;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Activities.File
{
    [ActivityMetadata(
        ResourceClass = typeof(R),
        LabelResource = "ActivityLabelFileCompare", 
        TitleResource = "ActivityTitleFileCompare", 
        CategoryResource = "CategoryIf", 
        KeywordsResource = "KeywordsFileSystemCompareFiles",
        HelpId = 1003101 
    )]

    [Activity(
        Id = "COMPAREFILES",
        Type = BelveNex.Plugins.ActivityType.Branch,
        BinderType=typeof(IfCompareFilesBinder)
    )]
    public class IfCompareFilesActivity : ActivityInfo
    {
        public override void DescribeStep(DescribeStepArgs args)
        {
            // The `as` cast leaves binder null when args.Binder is not an IfCompareFilesBinder.
            IfCompareFilesBinder binder = args.Binder as IfCompareFilesBinder;
            StringBuilder sb = args.Builder;
                sb.Append(string.Format(R.ActivitySDFileSystemCompare, binder.FileA, binder.FileB));

                FileCompareType type = binder.CompareType;
                CheckSumType checkSum=binder.CheckSumType;
                // Only FileCompareType.CRCHash shows the checksum algorithm. Every other compare
                // type is shown by its own enum name, and the checksum value read above is not
                // used in that case.
                if (type != FileCompareType.CRCHash)
                    sb.Append(string.Format(R.ActivitySDFileSystemCompareTo, type));
                else
                    sb.Append(string.Format(R.ActivitySDFileSystemCompareHash, checkSum));

        }
    }
}

/*
 * Produces the checksum activity's step description by formatting the file, the checksum algorithm
 * and the result variable into a single resource string.
 */
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File.Binders.File;
using BelveNex.Resources.Plugins.File;
using System.Text;

namespace BelveNex.Plugins.File.Activities.File
{
    [ActivityMetadata(
        ResourceClass = typeof(R), 
        LabelResource = "ActivityLabelFileCheckSum", 
        TitleResource = "ActivityTitleFileCheckSum", 
        CategoryResource = "CategoryFile", 
        KeywordsResource = "KeywordsFileSystemCalulateFileChecksum",
        HelpId = 1002809 
    )]
    

    [Activity(
        Id = "get_checksum",
        BelongsTo = typeof(FileAction),
        BinderType=typeof(CalculateFileChecksumBinder)
    )]

    [LegacyActivity(ActionTag = "AMCALCHASH")]
    public class CalculateFileChecksumActivity : ActivityInfo
    {

        public override void DescribeStep(DescribeStepArgs args)
        {
            // Requires a CalculateFileChecksumBinder, because the `as` cast gives null for any
            // other binder type.
            CalculateFileChecksumBinder binder = args.Binder as CalculateFileChecksumBinder;

            StringBuilder sb = args.Builder;

            // The algorithm is passed as the binder value itself, so the text shown is that
            // value's string form. The whole sentence is formatted first and then appended in one
            // piece.
            sb.Append(string.Format(R.ActivitySDCalculateFileChecksum,binder.File,binder.ChecksumAlgorithm,binder.ResultVariable));
                
           }
         }
    }

namespace BelveNex.Plugins.File.Activities.PDFAction
{
    using BelveNex.Plugins.File.Actions;
    using BelveNex.Plugins.File.Binders.PDFFile;
    using BelveNex.Resources.Plugins.File;

    using System;
    using System.Text;

    [ActivityMetadata(
        ResourceClass = typeof(R)//use the local Resource Class reference (maps to R.resx
        , LabelResource = "ActivityLabelPDFSearchText"//Index to the string that will be displayed on the canvas
        , TitleResource = "ActivityTitlePDFSearchText"//Index to the string for the ActivityTitle
        , CategoryResource = "CategoryPDFText"//Index to the string for the category to place the activity in the ribbon
        , KeywordsResource = "KeywordsPDFSearchText"
        , HelpId = 1004218
        )]
    [Activity(Id = "search", BelongsTo = typeof(PDFFile), BinderType = typeof(SearchTextBinder))]
    public class SearchTextActivity : ActivityInfo
    {
        #region Methods

        public override void DescribeStep(DescribeStepArgs args)
        {
            StringBuilder describeStepBuilder = args.Builder;
            // The cast relies on SearchTextBinder being the binder type declared in the Activity
            // attribute.
            SearchTextBinder searchTextBinder = (SearchTextBinder)args.Binder;

            if (searchTextBinder.PageType == PageType.All)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDPDFSearchTextAllPage,
                    searchTextBinder.SearchText);
            }
            // Page types other than All and Custom add no page text, but the dataset line below is
            // still appended.
            if (searchTextBinder.PageType == PageType.Custom)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDPDFSearchText,
                    searchTextBinder.SearchText, searchTextBinder.PageNo);
            }

            describeStepBuilder.AppendFormat(R.ActivitySDPDFSearchTextDataset, searchTextBinder.Dataset);

            if (searchTextBinder.RegularExpression)
            {
                // Braces in this resource must be doubled even though it takes no arguments, since
                // AppendFormat still parses it.
                describeStepBuilder.AppendFormat(R.ActivitySDPDFSearchRegularExpression);
            }
            // Exactly one source is described: the session name when UseSession is set, otherwise
            // the existing file.
            if (searchTextBinder.UseSession)
            {
                describeStepBuilder.AppendFormat(R.ActivitySDCreateSession, searchTextBinder.SessionName);
            }
            else // Existing file
            {
                describeStepBuilder.AppendFormat(R.ActivityExistingPDF, searchTextBinder.ExistingPDF);
            }

        }

        #endregion
    }
}

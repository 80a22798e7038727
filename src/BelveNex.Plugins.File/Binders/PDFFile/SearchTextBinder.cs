/*
 * Holds the settings for searching text in a PDF and maps them between an AmlParam and bindable
 * properties. FIND, RESULTDATASET and REGEX are always read and written. The presence of the PAGE
 * key selects a custom page list over all pages. The R-prefixed getters give the action the search
 * text, result dataset and page list, throwing when a value is null.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Binder that validates the user input for Search action
    /// </summary>
    public class SearchTextBinder : SessionReaderBinder
    {
        private const string PSearchText = "FIND";
        private const string PDataset = "RESULTDATASET";
        private const string PRegularExpression = "REGEX";
        private const string PPageNo = "PAGE";
        private const string PPageType = "PAGETYPE";

        private string _SearchText;
        private string _Dataset;
        private bool _RegularExpression;
        private PageType _PageType;
        private string _PageNo;

        public string SearchText
        {
            get { return this._SearchText; }
            set
            {
                _SearchText = value;
                RaisePropertyChanged("SearchText");
            }
        }

        public string Dataset
        {
            get { return this._Dataset; }
            set
            {
                this._Dataset = value;
                RaisePropertyChanged("Dataset");
            }
        }

        public bool RegularExpression
        {
            get { return this._RegularExpression; }
            set
            {
                _RegularExpression = value;
                RaisePropertyChanged("RegularExpression");
            }
        }

        public PageType PageType
        {
            get { return _PageType; }
            set
            {
                _PageType = value;
                RaisePropertyChanged("PageType");
            }
        }

        public string PageNo
        {
            get { return this._PageNo; }
            set
            {
                _PageNo = value;
                RaisePropertyChanged("PageNo");
            }
        }

        /// <summary>
        /// Only null is rejected here; an empty search string is returned as is.
        /// </summary>
        public string RSearchText
        {
            get
            {
                if (SearchText == null)
                    throw new MissingRequiredParameterException(PSearchText);
                return SearchText;
            }
        }

        public string RDataset
        {
            get
            {
                if (Dataset == null)
                    throw new MissingRequiredParameterException(PDataset);
                return Dataset;
            }
        }

        /// <summary>
        /// Throws with the PAGE key when PageNo is null, as on a fresh binder loaded without PAGE.
        /// </summary>
        public string RPageNo
        {
            get
            {
                if (PageNo == null)
                    throw new MissingRequiredParameterException(PPageNo);
                return PageNo;
            }
        }

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);
            SearchText = p.GetString(PSearchText);
            Dataset = p.GetString(PDataset);
            // false is the fallback for the regex flag, and Save writes the flag back explicitly
            // either way.
            RegularExpression = p.GetBoolean(PRegularExpression, false);
            // PageType is derived from the PAGE key rather than stored, so this branch and the
            // Custom check in Save must stay in step.
            if (p.Has(PPageNo))
            {
                PageNo = p.GetString(PPageNo);
                PageType = PageType.Custom;
            }
            else
                PageType = PageType.All;
            
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);
            p.Set(PSearchText, this.SearchText);
            p.Set(PDataset, this.Dataset);
            p.Set(PRegularExpression, this.RegularExpression);

            if (PageType == PageType.Custom)
            {
                p.Set(PPageNo, this.PageNo);
            }
        }
    }
}

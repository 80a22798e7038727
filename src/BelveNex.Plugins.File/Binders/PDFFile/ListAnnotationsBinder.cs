/*
 * Binds the settings of a list-annotations step: the name of the dataset that receives the result
 * and the pages to list. Page scope follows a presence rule: PAGE present means Custom with its
 * text kept, and PAGE absent means All. Save writes PAGE only for Custom. RDataset and RPageNo
 * raise MissingRequiredParameterException when their value is null.
 */
using BelveNex.Common.Constants;
using BelveNex.Common.Converters;
using BelveNex.Plugins.File.Actions;
using System;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// This class provides configuration data binding for list annotation Action Reader.
    /// </summary>
    public class ListAnnotationsBinder : SessionReaderBinder
    {
        #region --- Private Members ---

        private string _Dataset;
        private PageType _PageType;
        private string _PageNo;

        #endregion

        #region --- Private Constants ---

        private const string PDataset = "RESULTDATASET";
        private const string PPageNo = "PAGE";

        #endregion

        #region --- Public Properties ---

        public string Dataset
        {
            get { return _Dataset; }
            set 
            {
                _Dataset = value;
                RaisePropertyChanged("Dataset");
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
            get { return _PageNo; }
            set
            {
                _PageNo = value;
                RaisePropertyChanged("PageNo");
            }
        }

        public string RDataset
        {
            get
            {
                if (Dataset == null) throw new MissingRequiredParameterException(PDataset);
                return Dataset;
            }
        }

        /// <summary>
        /// Returns the page text unparsed, failing only when it is null.
        /// </summary>
        public string RPageNo
        {
            get
            {
                if (PageNo == null) throw new MissingRequiredParameterException(PPageNo);
                return PageNo;
            }
        }

        #endregion

        #region -- Public Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // RESULTDATASET is read without a default and is always written back by Save; RDataset
            // is where a missing value is reported.
            Dataset = p.GetString(PDataset);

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
              
            p.Set(PDataset, Dataset);
            
            // Changing PageType to All discards the page text on the next save, since PAGE is not
            // written.
            if (PageType == PageType.Custom)
            {
                p.Set(PPageNo, PageNo, false);
            }
        }

        #endregion
    }
}

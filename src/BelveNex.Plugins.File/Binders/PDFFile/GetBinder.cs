/*
 * Holds the settings for reading form fields from a PDF, mapping an AmlParam to bindable
 * properties and back. Load derives two choices from which keys exist: a FIELDNAME key selects a
 * single named field, and a PAGE key selects custom pages. Without them, each choice falls back to
 * All. RESULTDATASET is always read and written. Save writes FIELDNAME and PAGE only for the
 * non-All choices, so a saved parameter set loads back to the same choices.
 */
using System.Windows;
using BelveNex.Plugins;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Binder that validates the user input for Get action
    /// </summary>
    public class GetBinder : SessionReaderBinder
    {
        private const string PFieldName = "FIELDNAME";
        private const string PPageNo = "PAGE";
        private const string PDataset = "RESULTDATASET";

        private AcroFormFileds _AcroFormFileds;
        private string _FieldName;
        private string _Dataset;
        private PageType _PageType;
        private string _PageNo;


        public AcroFormFileds AcroFormFileds
        {
            get { return this._AcroFormFileds; }
            set
            {
                _AcroFormFileds = value;
                RaisePropertyChanged("AcroFormFileds");
            }
        }

        public string FieldName
        {
            get { return this._FieldName; }
            set
            {
                this._FieldName = value;
                RaisePropertyChanged("FieldName");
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
        /// Throws MissingRequiredParameterException with the FIELDNAME key when no field name is
        /// set, as on a fresh binder loaded without a FIELDNAME key.
        /// </summary>
        public string RFieldName
        {
            get
            {
                if (FieldName == null)
                    throw new MissingRequiredParameterException(PFieldName);
                return FieldName;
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
            // The field choice is never stored as its own key; presence alone decides it, so
            // FIELDNAME=Total gives FieldName mode with FieldName "Total".
            if (p.Has(PFieldName))
            {
                FieldName = p.GetString(PFieldName);
                AcroFormFileds = AcroFormFileds.FieldName;
            }
            else
                AcroFormFileds = AcroFormFileds.All;
            // Read unconditionally; RDataset throws with the RESULTDATASET key if this leaves
            // Dataset null.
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
            // Mirrors Load: writing FIELDNAME only in FieldName mode keeps an All choice from
            // turning into FieldName on the next load.
            if (AcroFormFileds == AcroFormFileds.FieldName)
            {
                p.Set(PFieldName, this.FieldName);
            }
            p.Set(PDataset, this.Dataset);

            if (PageType == PageType.Custom)
            {
                p.Set(PPageNo, this.PageNo);
            }
        }
    }
}

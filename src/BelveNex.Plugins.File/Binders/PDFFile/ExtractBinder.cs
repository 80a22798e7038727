/*
 * Holds the settings for extracting content from a PDF and moves them between an AmlParam and
 * bindable properties. Load reads the EXTRACT mode first because it decides which other keys are
 * read. Text mode reads only RESULTVARIABLE. Every other mode reads DESTINATIONFILE, and Image
 * mode also reads IMAGEFORMAT. Save writes the same keys under the same tests, and the presence of
 * PAGE selects custom or all pages in both directions. The R-prefixed getters give the action its
 * required values and throw when one is null.
 */
using BelveNex.Plugins;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Binder that validates the user input for Extract action
    /// </summary>
    public class ExtractBinder : SessionReaderBinder
    {
        private const string PExtractPDF = "EXTRACT";
        private const string PPageType = "PAGETYPE";
        private const string PPageNo = "PAGE";
        private const string PPDFDestinationExtract = "DESTINATIONFILE";
        private const string PImageFormate = "IMAGEFORMAT";
        private const string PResultVariable = "RESULTVARIABLE";

        /// <summary>
        /// Mode chosen by the EXTRACT key; Load and Save both branch on it, so it decides which of
        /// the other fields carry meaning.
        /// </summary>
        private ExtractPDF _ExtractPDF;
        private ImageFormate _ImageFormate;
        private string _ResultVariable;
        private string _PDFDestinationExtract;
        private PageType _PageType;
        private string _PageNo;


        public ExtractPDF ExtractPDF
        {
            get { return this._ExtractPDF; }
            set
            {
                _ExtractPDF = value;
                RaisePropertyChanged("ExtractPDF");
            }
        }

        public ImageFormate ImageFormate
        {
            get { return this._ImageFormate; }
            set
            {
                _ImageFormate = value;
                RaisePropertyChanged("ImageFormate");
            }
        }

        public string ResultVariable
        {
            get { return this._ResultVariable; }
            set
            {
                _ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
            }
        }

        public string PDFDestinationExtract
        {
            get { return this._PDFDestinationExtract; }
            set
            {
                _PDFDestinationExtract = value;
                RaisePropertyChanged("PDFDestinationExtract");
            }
        }

        public PageType PageType
        {
            get { return this._PageType; }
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
        /// Returns the destination or throws MissingRequiredParameterException carrying the
        /// DESTINATIONFILE key when it is null; Load never sets it in text mode, so on a freshly
        /// loaded text-mode binder this throws.
        /// </summary>
        public string RPDFDestinationExtract
        {
            get
            {
                if (PDFDestinationExtract == null)
                    throw new MissingRequiredParameterException(PPDFDestinationExtract);
                return PDFDestinationExtract;
            }
        }

        public string RResultVariable
        {
            get
            {
                if (ResultVariable == null)
                    throw new MissingRequiredParameterException(PResultVariable);
                return ResultVariable;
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
            // Read before anything else because both blocks below depend on the mode.
            ExtractPDF = p.GetEnum<ExtractPDF>(PExtractPDF);
            if (ExtractPDF == ExtractPDF.Text)
            {
                ResultVariable = p.GetString(PResultVariable);
            }
            
            // Covers every mode other than Text; for example Image reads IMAGEFORMAT then
            // DESTINATIONFILE, while any other non-text mode reads DESTINATIONFILE alone.
            if (ExtractPDF != ExtractPDF.Text)
            {
                if (ExtractPDF == ExtractPDF.Image)
                {
                    ImageFormate = p.GetEnum<ImageFormate>(PImageFormate);
                }
                PDFDestinationExtract = p.GetString(PPDFDestinationExtract);
            }

            
            // A PAGE key means a custom page selection; without it PageNo keeps whatever it held
            // and PageType falls back to All.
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
            p.Set(PExtractPDF, this.ExtractPDF);
            if (ExtractPDF == ExtractPDF.Text)
            {
                p.Set(PResultVariable, this.ResultVariable);
            }
            
            if (ExtractPDF != ExtractPDF.Text)
            {
                if (ExtractPDF == ExtractPDF.Image)
                {
                    p.Set(PImageFormate, this.ImageFormate);
                }
                p.Set(PPDFDestinationExtract, this.PDFDestinationExtract);
            }
            

            // PAGE is written only for Custom, which is what lets Load infer PageType from the
            // key's presence on the next read.
            if (PageType == PageType.Custom)
            {
                p.Set(PPageNo, this.PageNo);
            }
        }
    }
}

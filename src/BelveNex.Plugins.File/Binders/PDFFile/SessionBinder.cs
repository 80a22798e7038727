using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Base of the steps that change a PDF: the session named by SESSION, or without a session an existing file
    /// (SOURCE, PASSWORD, SAVETYPE, DESTINATION) or a new file (NEWPDF).
    /// </summary>
    public class SessionBinder : SessionExistingFileBinder
    {
        #region Constants

        private const string PPDFSessionType = "PDFDOCUMENTFROM";
        private const string PNewPDF = "NEWPDF";

        #endregion

        #region Data

        private PDFSessionType _PDFSessionType;
        private string _NewPDF;

        #endregion

        #region Properties

        public PDFSessionType PDFSessionType
        {
            get { return _PDFSessionType; }
            set
            {
                _PDFSessionType = value;
                RaisePropertyChanged("PDFSessionType");
            }
        }

        public string NewPDF
        {
            get { return _NewPDF; }
            set
            {
                _NewPDF = value;
                RaisePropertyChanged("NewPDF");
            }
        }

        #endregion

        #region Wrapped Properties

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// New PDF path
        /// </summary>
        public string RNewPDF
        {
            get
            {
                if (NewPDF == null)
                    throw new MissingRequiredParameterException(PNewPDF);
                return NewPDF;
            }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            if (!UseSession)
            {
                PDFSessionType = p.GetEnum<PDFSessionType>(PPDFSessionType, PDFSessionType.ExistingFile);
                if (PDFSessionType == PDFSessionType.NewFile)
                    NewPDF = p.GetString(PNewPDF, null);
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            if (!UseSession)
            {
                p.Set(PPDFSessionType, PDFSessionType, false);
                if (PDFSessionType == PDFSessionType.NewFile)
                    p.Set(PNewPDF, NewPDF);
            }
        }

        #endregion
    }
}

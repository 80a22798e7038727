/*
 * Small settings object pairing an end-of-session save choice with a PDF string; both are plain
 * get/set properties and the constructor sets nothing.
 */
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Constructs
{
    public class PDFClosingContruct
    {
        private PDFEndSessionSave _pDFEndSessionSave;
        private string _pDF;

        public PDFEndSessionSave PDFEndSessionSave
        { 
            get { return _pDFEndSessionSave; }
            set { _pDFEndSessionSave = value; }
        }

        public string PDF
        {
            get { return _pDF; }
            set { _pDF = value; }
        }

        public PDFClosingContruct()
        {
            
        }
    }
}

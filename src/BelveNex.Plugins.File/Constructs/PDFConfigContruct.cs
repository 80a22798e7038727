/*
 * Settings object for opening a PDF session: a session type, a PDF string, a password and the
 * CreateEmpty flag, all unchecked get/set properties.
 */
using BelveNex.Plugins.File.Actions;
using System;

namespace BelveNex.Plugins.File.Constructs
{
    public class PDFConfigContruct : IDisposable
    {
        private PDFSessionType _pDFSessionType;
        private string _pDF;
        private string _password;

        public PDFSessionType PDFSessionType
        {
            get { return _pDFSessionType; }
            set { _pDFSessionType = value; }
        }

        public string PDF
        {
            get { return _pDF; }
            set { _pDF = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// A new file is made without a first page.
        /// </summary>
        public bool CreateEmpty { get; set; }

        /// <summary>
        /// Dispose does nothing: no field here holds a resource, so a using block around this
        /// object releases nothing.
        /// </summary>
        public void Dispose()
        {
            
        }
    }
}

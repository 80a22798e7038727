/*
 * Holds the settings for inserting pages from another PDF and maps them to and from an AmlParam.
 * Load reads, and Save writes, the source port, an optional password, the insert location and an
 * optional page selection. The password is kept decrypted in memory and stored encrypted through
 * the context's Encrypt and Decrypt. Load and Save therefore need contexts whose transforms
 * reverse each other. LOCATION falls back to "1" on load and is left out on save when it equals
 * "1".
 */
using System;
using BelveNex.Plugins;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Binder that validates the user input for Insert action
    /// </summary>
    public class InsertBinder : SessionBinder
    {
        private const string PPageType = "PAGETYPE";
        private const string PPageNo = "PAGE";
        private const string PStartPageNo = "LOCATION";
        private const string PPDFSourcePort = "EXTRACTPDF";
        private const string PInsertPassword = "INSERTPASSWORD";

        private string _PDFSourcePort;
        private string _InsertPassword;
        private string _StartPageNo;
        private PageType _PageType;
        private string _PageNo;


        public string PDFSourcePort
        {
            get { return this._PDFSourcePort; }
            set
            {
                _PDFSourcePort = value;
                RaisePropertyChanged("PDFSourcePort");
            }
        }

        public string InsertPassword
        {
            get { return this._InsertPassword; }
            set
            {
                _InsertPassword = value;
                RaisePropertyChanged("InsertPassword");
            }
        }

        public string StartPageNo
        {
            get { return this._StartPageNo; }
            set
            {
                _StartPageNo = value;
                RaisePropertyChanged("StartPageNo");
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

        public string RPDFSourcePort
        {
            get
            {
                if (PDFSourcePort == null)
                    throw new MissingRequiredParameterException(PPDFSourcePort);
                return PDFSourcePort;
            }
        }

        /// <summary>
        /// Parses the location with int.TryParse, so "3" gives 3 and surrounding spaces are
        /// allowed, while null, empty, "2.5" or a value beyond int range throws FormatException
        /// whose message is the LOCATION key.
        /// </summary>
        public int RStartPageNo
        {
            get
            {
                int res;
                if (!int.TryParse(StartPageNo, out res))
                    throw new FormatException(PStartPageNo);
                return res;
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
            PDFSourcePort = p.GetString(PPDFSourcePort);
            // A null or empty stored value skips decryption and leaves InsertPassword as it was.
            string encryptedPassword = p.GetString(PInsertPassword);
            if (!string.IsNullOrEmpty(encryptedPassword))
                InsertPassword = context.Decrypt(encryptedPassword);
            // The "1" fallback pairs with the check in Save: a location of 1 is not written and
            // reads back as 1.
            StartPageNo = p.GetString(PStartPageNo, "1");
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
            p.Set(PPDFSourcePort, this.PDFSourcePort);
            // Only a non-empty password is encrypted and stored; an empty one leaves the key out
            // entirely.
            if (!string.IsNullOrEmpty(InsertPassword))
                p.Set(PInsertPassword, context.Encrypt(InsertPassword));
            if (!StartPageNo.Equals("1"))
            {
                p.Set(PStartPageNo, this.StartPageNo);
            }
            // PAGE is written only for Custom so that Load's presence test restores the same
            // PageType.
            if (PageType == PageType.Custom)
            {
                p.Set(PPageNo, this.PageNo);
            }
        }
    }
}

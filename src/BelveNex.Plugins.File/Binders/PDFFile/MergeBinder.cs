/*
 * Adds to the SessionBinder session fields the path of a PDF file to merge and that file's
 * optional password. Load and Save call the base first and then handle these two values. The
 * password is held decrypted in memory and stored only in encrypted form through context.Encrypt
 * and context.Decrypt.
 */
using System;
using BelveNex.Core;
using BelveNex.Core.Exceptions;
using BelveNex.Core.Binders;
using BelveNex.Core.Helpers;
using BelveNex.Interfaces;
using BelveNex.Plugins.Model;
using BelveNex.Plugins.File.Actions;
using BelveNex.Plugins.File;
using BelveNex.Plugins.Base;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for merge
    /// </summary>
    public class MergeBinder : SessionBinder
    {
        private const string PMergePDF = "MERGE";
        private const string PMergePassword = "MERGEPASSWORD";
        private String _MergePDF;
        /// <summary>
        /// PDF file to merge
        /// </summary>
        public String MergePDF
        {
            get { return _MergePDF; }
            set
            {
                this._MergePDF = value;
                this.RaisePropertyChanged("MergePDF");
            }
        }

        private String _MergePassword;
        /// <summary>
        /// Password of the PDF file to merge
        /// </summary>
        public String MergePassword
        {
            get { return _MergePassword; }
            set
            {
                this._MergePassword = value;
                this.RaisePropertyChanged("MergePassword");
            }
        }

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// PDF file to merge
        /// </summary>
        public String RMergePDF
        {
            get
            {
                // Only a null path throws; an empty string is returned as is.
                if (this.MergePDF == null)
                    throw new MissingRequiredParameterException(MergeBinder.PMergePDF);
                return this.MergePDF;
            }
        }
		
        #region minimal implementation
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            this.MergePDF = p.GetString(MergeBinder.PMergePDF, null);
            String encrypted =
                p.GetString(MergeBinder.PMergePassword);
            // A null or empty stored value skips Decrypt, so MergePassword keeps its previous
            // value.
            if (!String.IsNullOrEmpty(encrypted))
                this.MergePassword = context.Decrypt(encrypted);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(MergeBinder.PMergePDF, this.MergePDF, false);
            // An empty or null password writes no key, matching the empty check in Load.
            if (!String.IsNullOrEmpty(MergePassword))
                p.Set(MergeBinder.PMergePassword, context.Encrypt(this.MergePassword));
        }
        #endregion
    }
}

/*
 * Holds the page number for a delete action on a PDF session and moves it to and from the
 * parameter store under the PAGE key. Load and Save call the SessionBinder base first and then
 * handle only this one value. The page number stays a string and is not parsed here.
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
    /// Action binder for delete
    /// </summary>
    public class DeleteBinder : SessionBinder
    {
        private const string PPageNo = "PAGE";
        private String _PageNo;
        /// <summary>
        /// Page number to be deleted
        /// </summary>
        public String PageNo
        {
            get { return _PageNo; }
            set
            {
                this._PageNo = value;
                this.RaisePropertyChanged("PageNo");
            }
        }

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// Page number to be deleted
        /// </summary>
        public String RPageNo
        {
            get
            {
                // Only null throws; an empty string is passed through to the caller.
                if (this.PageNo == null)
                    throw new MissingRequiredParameterException(DeleteBinder.PPageNo);
                return this.PageNo;
            }
        }
		
        #region minimal implementation
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            this.PageNo = p.GetString(DeleteBinder.PPageNo, null);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(DeleteBinder.PPageNo, this.PageNo, false);
        }
        #endregion
    }
}

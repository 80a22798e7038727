/*
 * Moves end-session settings between the parameter store and bindable properties: the session
 * name, the save mode and, for SaveAs only, a destination path. Load reads the mode with Save as
 * the default, and Save writes the mode key only when it differs from Save. A stored parameter
 * without SAVETYPE therefore loads back as Save. The destination key is read and written only in
 * SaveAs mode.
 */
using System;
using System.IO;

using BelveNex.Core;
using BelveNex.Core.Exceptions;
using BelveNex.Core.Binders;
using BelveNex.Core.Helpers;
using BelveNex.Interfaces;
using BelveNex.Plugins.Model;
using BelveNex.Plugins.Base;
using BelveNex.Plugins.File.Actions;
using System.Windows;





namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for end session
    /// </summary>
    public class EndSessionBinder : GenericBinder
    {

        private const string PPDFEndSessionSave = "SAVETYPE";
        private const string PPDFDestination = "DESTINATION";

        /// <summary>
        /// Must stay equal to PDFEndSessionSave.Save, the value that Save leaves out; an omitted
        /// SAVETYPE key is read back as this default, so changing one without the other would
        /// change how saved actions load.
        /// </summary>
        public const PDFEndSessionSave Default_PPDFEndSessionSave = PDFEndSessionSave.Save;
        private PDFEndSessionSave _PDFEndSessionSave;
        private String _PDFDestination;
        public PDFEndSessionSave PDFEndSessionSave
        {
            get { return this._PDFEndSessionSave; }
            set
            {
                this._PDFEndSessionSave = value;
                this.RaisePropertyChanged("PDFEndSessionSave");
            }
        }
        public String PDFDestination
        {
            get { return this._PDFDestination; }
            set
            {
                this._PDFDestination = value;
                this.RaisePropertyChanged("PDFDestination");
            }
        }

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// Destination path
        /// </summary>
        public String RPDFDestination
        {
            get
            {
                // Only null throws; an empty destination is returned unchanged.
                if (this.PDFDestination == null)
                    throw new MissingRequiredParameterException(EndSessionBinder.PPDFDestination);
                return this.PDFDestination;
            }
        }

        #region minimal implementation
        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            this.SessionName = context.Info.Action.GetSessionName(p);
            this.PDFEndSessionSave = p.GetEnum<PDFEndSessionSave>(EndSessionBinder.PPDFEndSessionSave,
                       EndSessionBinder.Default_PPDFEndSessionSave, false);

            // For any other mode PDFDestination is not read and keeps its previous value.
            if (this.PDFEndSessionSave == PDFEndSessionSave.SaveAs)
            {
                this.PDFDestination = p.GetString(EndSessionBinder.PPDFDestination);
            }
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            context.Info.Action.SetSessionName(p, this.SessionName);

            // Example: mode Save writes no SAVETYPE, and Load then falls back to the default Save;
            // mode SaveAs writes SAVETYPE and also DESTINATION below.
            if (this.PDFEndSessionSave != PDFEndSessionSave.Save)
            {
                p.Set(EndSessionBinder.PPDFEndSessionSave, this.PDFEndSessionSave);
            }

            if (this.PDFEndSessionSave == PDFEndSessionSave.SaveAs)
            {
                p.Set(EndSessionBinder.PPDFDestination, this.PDFDestination);
            }
        }
        #endregion
    }
}

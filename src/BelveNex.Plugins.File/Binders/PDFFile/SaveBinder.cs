/*
 * Moves the settings of a step that saves the PDF of a session, either in place or as a new path.
 * Unlike the session-based binders, it derives from GenericBinder and reads and writes the session
 * name itself through context.Info.Action. SAVETYPE is stored only when it differs from Save.
 * DESTINATION is read and written only in SaveAs mode, so a destination typed in and then left
 * when switching back to Save is not saved.
 */
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for save: saves the PDF of a session, in place or as DESTINATION.
    /// </summary>
    public class SaveBinder : GenericBinder
    {
        #region Constants

        private const string PPDFEndSessionSaveMini = "SAVETYPE";
        private const string PPDFDestination = "DESTINATION";

        /// <summary>
        /// Load's fallback and Save's omission test both rely on this value. A stored step without
        /// SAVETYPE therefore means Save.
        /// </summary>
        public const PDFEndSessionSaveMini Default_PDFEndSessionSaveMini = PDFEndSessionSaveMini.Save;

        #endregion

        #region Data

        private PDFEndSessionSaveMini _PDFEndSessionSaveMini;
        private string _PDFDestination;

        #endregion

        #region Properties

        public PDFEndSessionSaveMini PDFEndSessionSaveMini
        {
            get { return _PDFEndSessionSaveMini; }
            set
            {
                _PDFEndSessionSaveMini = value;
                RaisePropertyChanged("PDFEndSessionSaveMini");
            }
        }

        public string PDFDestination
        {
            get { return _PDFDestination; }
            set
            {
                _PDFDestination = value;
                RaisePropertyChanged("PDFDestination");
            }
        }

        #endregion

        #region Wrapped Properties

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// Destination path (save as)
        /// </summary>
        public string RPDFDestination
        {
            get
            {
                // Only null throws. Outside SaveAs mode, Load never sets PDFDestination.
                if (PDFDestination == null)
                    throw new MissingRequiredParameterException(PPDFDestination);
                return PDFDestination;
            }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // The session name is fetched through the action info rather than a key of this class,
            // and Save writes it back the same way.
            SessionName = context.Info.Action.GetSessionName(p);
            PDFEndSessionSaveMini = p.GetEnum<PDFEndSessionSaveMini>(PPDFEndSessionSaveMini, Default_PDFEndSessionSaveMini);
            // DESTINATION is ignored unless the mode is SaveAs. In SaveAs mode a missing key
            // leaves null, which RPDFDestination rejects.
            if (PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                PDFDestination = p.GetString(PPDFDestination, null);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            context.Info.Action.SetSessionName(p, SessionName);
            // For example, a Save step writes no SAVETYPE, and Load restores Save from the
            // fallback.
            if (PDFEndSessionSaveMini != Default_PDFEndSessionSaveMini)
                p.Set(PPDFEndSessionSaveMini, PDFEndSessionSaveMini);
            if (PDFEndSessionSaveMini == PDFEndSessionSaveMini.SaveAs)
                p.Set(PPDFDestination, PDFDestination);
        }

        #endregion
    }
}

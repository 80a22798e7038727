/*
 * Moves the settings of a step that extracts PDF attachments between an AmlParam and bindable
 * properties. It handles the destination folder, which attachments to extract, and the mode used
 * when a target file exists. As in the delete step, the All or Custom choice is not stored: it
 * follows from whether FILE is present. SaveMode is written only when it differs from
 * Default_SaveMode, and Load falls back to that same constant, so a missing SAVEMODE and an
 * Overwrite one load alike.
 */
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for extract attachment: all attachments, or those named in FILE (comma separated), are written to
    /// the folder DESTINATIONFOLDER; SAVEMODE says what to do with a file that exists.
    /// </summary>
    public class ExtractAttachmentBinder : SessionReaderBinder
    {
        #region Constants

        private const string PDestination = "DESTINATIONFOLDER";
        private const string PFileName = "FILE";
        private const string PSaveMode = "SAVEMODE";

        /// <summary>
        /// Load's fallback and Save's comparison both use this one value. If it changed, stored
        /// steps that omit SAVEMODE would load with the new default.
        /// </summary>
        public const SaveMode Default_SaveMode = SaveMode.Overwrite;

        #endregion

        #region Data

        private string _Destination;
        private AttachmentType _AttachmentType;
        private string _FileName;
        private SaveMode _SaveMode;

        #endregion

        #region Properties

        public string Destination
        {
            get { return _Destination; }
            set
            {
                _Destination = value;
                RaisePropertyChanged("Destination");
            }
        }

        public AttachmentType AttachmentType
        {
            get { return _AttachmentType; }
            set
            {
                _AttachmentType = value;
                RaisePropertyChanged("AttachmentType");
            }
        }

        public string FileName
        {
            get { return _FileName; }
            set
            {
                _FileName = value;
                RaisePropertyChanged("FileName");
            }
        }

        public SaveMode SaveMode
        {
            get { return _SaveMode; }
            set
            {
                _SaveMode = value;
                RaisePropertyChanged("SaveMode");
            }
        }

        #endregion

        #region Wrapped Properties

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// </summary>
        public string RDestination
        {
            get
            {
                // Only null throws. Load sets Destination to null when DESTINATIONFOLDER is
                // missing, so such a step fails here, not in Load.
                if (Destination == null)
                    throw new MissingRequiredParameterException(PDestination);
                return Destination;
            }
        }

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// </summary>
        public string RFileName
        {
            get
            {
                // Only null throws. FileName is set by Load only when FILE is present, that is, in
                // Custom mode.
                if (FileName == null)
                    throw new MissingRequiredParameterException(PFileName);
                return FileName;
            }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            Destination = p.GetString(PDestination, null);
            // The presence of FILE, not its content, selects Custom. Otherwise the mode is All.
            if (p.Has(PFileName))
            {
                FileName = p.GetString(PFileName);
                AttachmentType = AttachmentType.Custom;
            }
            else
                AttachmentType = AttachmentType.All;
            SaveMode = p.GetEnum<SaveMode>(PSaveMode, Default_SaveMode);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // The destination is written unconditionally, even when null.
            p.Set(PDestination, Destination);
            if (AttachmentType == AttachmentType.Custom)
                p.Set(PFileName, FileName);
            // For example, SaveMode equal to Overwrite writes nothing here, and the next Load gets
            // Overwrite back through the fallback.
            if (SaveMode != Default_SaveMode)
                p.Set(PSaveMode, SaveMode);
        }

        #endregion
    }
}

/*
 * Moves the settings of a step that deletes PDF attachments between an AmlParam and bindable
 * properties. Load reads them after the base class has read its own, and Save writes them after
 * the base. The mode is not stored. It is derived from whether FILE is present: a Custom step
 * writes FILE and so loads back as Custom, and an All step writes nothing of its own and so loads
 * back as All.
 */
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for delete attachment: all attachments, or those named in FILE (comma separated).
    /// </summary>
    public class DeleteAttachmentBinder : SessionExistingFileBinder
    {
        #region Constants

        private const string PFileName = "FILE";

        #endregion

        #region Data

        private AttachmentType _AttachmentType;
        private string _FileName;

        #endregion

        #region Properties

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

        #endregion

        #region Wrapped Properties

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// </summary>
        public string RFileName
        {
            get
            {
                // Only null throws. An empty string is returned as it is.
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

            // The presence of the key, not its content, decides between Custom and All.
            if (p.Has(PFileName))
            {
                FileName = p.GetString(PFileName);
                AttachmentType = AttachmentType.Custom;
            }
            else
                AttachmentType = AttachmentType.All;
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // FILE is written only in Custom mode, so a name left over from an earlier Custom
            // choice is not saved once the mode is All.
            if (AttachmentType == AttachmentType.Custom)
                p.Set(PFileName, FileName);
        }

        #endregion
    }
}

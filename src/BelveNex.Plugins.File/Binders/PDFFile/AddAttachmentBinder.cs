/*
 * Moves the add-attachment action's parameters between an AmlParam and bindable properties. Load
 * reads FILE and DESCRIPTION after the base class has loaded its own values, and Save writes them
 * after the base class has saved. RFileName turns the stored comma-separated text into a list at
 * each read, and every setter raises a property-changed notification by name.
 */
using System.Collections.Generic;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for add attachment: the files in FILE (comma separated) are attached, with DESCRIPTION.
    /// </summary>
    public class AddAttachmentBinder : SessionExistingFileBinder
    {
        #region Constants

        private const string PFileName = "FILE";
        private const string PDescription = "DESCRIPTION";

        #endregion

        #region Data

        private string _FileName;
        private string _Description;

        #endregion

        #region Properties

        public string FileName
        {
            get { return _FileName; }
            set
            {
                _FileName = value;
                RaisePropertyChanged("FileName");
            }
        }

        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                RaisePropertyChanged("Description");
            }
        }

        #endregion

        #region Wrapped Properties

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// Files to attach
        /// </summary>
        public List<string> RFileName
        {
            get
            {
                // Only null counts as missing here. An empty FILE passes and gives a list with one
                // empty entry.
                if (FileName == null)
                    throw new MissingRequiredParameterException(PFileName);
                // Split on ',' keeps spaces and empty entries, so "a.pdf, b.pdf" gives "a.pdf" and
                // " b.pdf".
                return new List<string>(FileName.Split(','));
            }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // The null default lets RFileName detect an absent FILE and throw.
            FileName = p.GetString(PFileName, null);
            Description = p.GetString(PDescription);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            p.Set(PFileName, FileName);
            p.Set(PDescription, Description);
        }

        #endregion
    }
}

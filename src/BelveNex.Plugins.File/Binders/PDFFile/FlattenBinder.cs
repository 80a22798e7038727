/*
 * Moves the settings of a step that flattens PDF form fields between an AmlParam and bindable
 * properties. Whether all fields or only named ones are flattened is not stored. It follows from
 * whether FIELDNAME is present: Save writes FIELDNAME only in FieldName mode, so each mode
 * survives a save and reload.
 */
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for flatten: all form fields, or the fields named in FIELDNAME (comma separated).
    /// </summary>
    public class FlattenBinder : SessionBinder
    {
        #region Constants

        private const string PFieldName = "FIELDNAME";

        #endregion

        #region Data

        private AcroFormFileds _AcroFormFileds;
        private string _FieldName;

        #endregion

        #region Properties

        public AcroFormFileds AcroFormFileds
        {
            get { return _AcroFormFileds; }
            set
            {
                _AcroFormFileds = value;
                RaisePropertyChanged("AcroFormFileds");
            }
        }

        public string FieldName
        {
            get { return _FieldName; }
            set
            {
                _FieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }

        #endregion

        #region Wrapped Properties

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// </summary>
        public string RFieldName
        {
            get
            {
                // Only null throws. FieldName is set by Load only when FIELDNAME is present.
                if (FieldName == null)
                    throw new MissingRequiredParameterException(PFieldName);
                return FieldName;
            }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // The presence of the key, not its content, picks FieldName mode over All.
            if (p.Has(PFieldName))
            {
                FieldName = p.GetString(PFieldName);
                AcroFormFileds = AcroFormFileds.FieldName;
            }
            else
                AcroFormFileds = AcroFormFileds.All;
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // In All mode any earlier field list is dropped on save.
            if (AcroFormFileds == AcroFormFileds.FieldName)
                p.Set(PFieldName, FieldName);
        }

        #endregion
    }
}

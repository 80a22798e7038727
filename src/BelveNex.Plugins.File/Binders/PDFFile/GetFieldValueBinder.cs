/*
 * Moves the two string settings of a step that reads one form field value into a variable: the
 * field name and the result variable. Load reads each with a null fallback, and Save writes both
 * back unconditionally. A missing key therefore only fails later, when RFieldName or
 * RResultVariable is read.
 */
namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for get field value: the value of the form field FIELDNAME into the variable RESULTVARIABLE.
    /// </summary>
    public class GetFieldValueBinder : SessionReaderBinder
    {
        #region Constants

        private const string PFieldName = "FIELDNAME";
        private const string PResultVariable = "RESULTVARIABLE";

        #endregion

        #region Data

        private string _FieldName;
        private string _ResultVariable;

        #endregion

        #region Properties

        public string FieldName
        {
            get { return _FieldName; }
            set
            {
                _FieldName = value;
                RaisePropertyChanged("FieldName");
            }
        }

        public string ResultVariable
        {
            get { return _ResultVariable; }
            set
            {
                _ResultVariable = value;
                RaisePropertyChanged("ResultVariable");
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
                // Only null throws. An empty name is returned as it is.
                if (FieldName == null)
                    throw new MissingRequiredParameterException(PFieldName);
                return FieldName;
            }
        }

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if property is empty
        /// </summary>
        public string RResultVariable
        {
            get
            {
                // Same rule as RFieldName: only a null variable name throws.
                if (ResultVariable == null)
                    throw new MissingRequiredParameterException(PResultVariable);
                return ResultVariable;
            }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            // A missing key gives null here, without any error at load time.
            FieldName = p.GetString(PFieldName, null);
            ResultVariable = p.GetString(PResultVariable, null);
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // Both keys are written even when null.
            p.Set(PFieldName, FieldName);
            p.Set(PResultVariable, ResultVariable);
        }

        #endregion
    }
}

/*
 * Moves the field assignments of a form-filling step between an AmlParam and a list of name and
 * value pairs. The parameters hold two packed strings, one of names and one of values. Load splits
 * both with Actions.PDFFile.ExpandString and pairs them by index. Save packs the lists back with
 * ContractString, using the same key constants as Actions.PDFFile, so the action and the binder
 * read the same keys.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BelveNex.Plugins.File.Actions;

namespace BelveNex.Plugins.File.Binders.PDFFile
{
    /// <summary>
    /// Action binder for set: fills form fields; FIELDNAMES and FIELDVALUES hold the lists (PDFFile.ContractString).
    /// </summary>
    public class SetBinder : SessionBinder
    {
        #region Constants

        /// <summary>
        /// The keys are shared with Actions.PDFFile instead of being local literals.
        /// </summary>
        private const string PFieldNames = Actions.PDFFile.PmItems;
        private const string PFieldValues = Actions.PDFFile.PmValues;

        #endregion

        #region Data

        /// <summary>
        /// Starts as an empty collection, so RFieldNames and Save can read Count on a fresh binder.
        /// </summary>
        private ObservableCollection<FieldBindingListItem> _ListItems = new ObservableCollection<FieldBindingListItem>();

        #endregion

        #region Properties

        public ObservableCollection<FieldBindingListItem> ListItems
        {
            get { return _ListItems; }
            set
            {
                _ListItems = value;
                RaisePropertyChanged("ListItems");
            }
        }

        #endregion

        #region Wrapped Properties

        /// <summary>
        /// Read Property. Throws 'MissingRequiredParameterException' if there are no fields
        /// Names of the fields to fill (AcroFormContruct.FieldNames)
        /// </summary>
        public List<string> RFieldNames
        {
            get
            {
                // An empty list throws even though RFieldValues would return an empty list for it.
                if (ListItems.Count == 0)
                    throw new MissingRequiredParameterException(PFieldNames);
                List<string> names = new List<string>();
                foreach (FieldBindingListItem item in ListItems)
                    names.Add(item.FieldNames);
                return names;
            }
        }

        /// <summary>
        /// Values of the fields, in the order of RFieldNames (AcroFormContruct.FieldValues)
        /// </summary>
        public List<string> RFieldValues
        {
            get
            {
                List<string> values = new List<string>();
                foreach (FieldBindingListItem item in ListItems)
                    values.Add(item.FieldValues ?? string.Empty);
                return values;
            }
        }

        #endregion

        #region Methods

        public override void Load(AmlParam p, IContext context)
        {
            base.Load(p, context);

            string[] names = Actions.PDFFile.ExpandString(p.GetString(PFieldNames));
            string[] values = Actions.PDFFile.ExpandString(p.GetString(PFieldValues));
            ListItems = new ObservableCollection<FieldBindingListItem>();
            // The loop follows the names. With three names and one value, the items are (first,
            // value), (second, empty) and (third, empty). Values beyond the number of names are
            // dropped.
            for (int i = 0; i < names.Length; i++)
                ListItems.Add(new FieldBindingListItem { FieldNames = names[i], FieldValues = i < values.Length ? values[i] : string.Empty });
        }

        public override void Save(AmlParam p, IContext context)
        {
            base.Save(p, context);

            // The count check keeps RFieldNames from throwing. An empty list writes neither key.
            if (ListItems.Count > 0)
            {
                p.Set(PFieldNames, Actions.PDFFile.ContractString(RFieldNames.ToArray()));
                p.Set(PFieldValues, Actions.PDFFile.ContractString(RFieldValues.ToArray()));
            }
        }

        #endregion
    }
}

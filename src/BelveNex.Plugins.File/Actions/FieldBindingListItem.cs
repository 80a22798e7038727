/*
 * Holds one row of a field binding list: a field name, its value, the items for a combo box and a
 * list of form fields. Each property raises PropertyChanged when it is set, so a bound view can
 * refresh.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using BelveNex.Resources.Plugins.File;

namespace BelveNex.Plugins.File.Actions
{
    public class FieldBindingListItem : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is attached; otherwise passes this item and the given
        /// property name.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion INotifyPropertyChanged Members

        private string _FieldNames;
        private string _FieldValues;

        private ObservableCollection<string> _FieldComboBoxItems;

        private List<string> _FormFields;

        public string FieldNames
        {
            get { return _FieldNames; }
            // Raises the event on every assignment, even when the new value equals the old one.
            set
            {
                _FieldNames = value;
                RaisePropertyChanged("FieldNames");
            }
        }

        public string FieldValues
        {
            get { return _FieldValues; }
            set
            {
                _FieldValues = value;
                RaisePropertyChanged("FieldValues");
            }
        }

        /// <summary>
        /// This property's event fires only when the collection reference is replaced; adds and
        /// removes are reported by the ObservableCollection itself.
        /// </summary>
        public ObservableCollection<string> FieldComboBoxItems
        {
            get { return _FieldComboBoxItems; }
            set
            {
                _FieldComboBoxItems = value;
                RaisePropertyChanged("FieldComboBoxItems");
            }
        }

        /// <summary>
        /// A plain List reports nothing when its contents change, so listeners hear only when a new
        /// list is assigned.
        /// </summary>
        public List<string> FormFields
        {
            get { return _FormFields; }
            set
            {
                _FormFields = value;
                RaisePropertyChanged("FormFields");
            }
        }
    }
}

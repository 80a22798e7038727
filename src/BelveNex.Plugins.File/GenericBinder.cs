using System.ComponentModel;

namespace BelveNex.Plugins.File
{
    /// <summary>
    /// Base of every binder: holds the step's values, loads them from and saves them to the AML parameters.
    /// </summary>
    public class GenericBinder : INotifyPropertyChanged
    {
        private string _SessionName;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Name of the session that the step opens or uses (PDF steps).
        /// </summary>
        public string SessionName
        {
            get { return _SessionName; }
            set
            {
                _SessionName = value;
                RaisePropertyChanged("SessionName");
            }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed by another thread after the null
            // check cannot cause a NullReferenceException.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Both hooks do nothing here; each binder overrides them to move its own values from and
        /// to the AML parameters.
        /// </summary>
        public virtual void Load(AmlParam p, IContext context)
        {
        }

        public virtual void Save(AmlParam p, IContext context)
        {
        }
    }
}

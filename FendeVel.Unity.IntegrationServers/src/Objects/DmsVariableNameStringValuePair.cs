/*
 * Holds one named variable value for binding, with flags for an undefined run-time value,
 * encryption and deletability, and raises PropertyChanged for each property it sets. RunValue
 * drives the derived HasRunTimeValue, so its setter announces both names.
 */
using System.ComponentModel;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services.Job;

namespace FendeVel.Unity.IntegrationServers.Objects
{
    public class DmsVariableNameStringValuePair : IDmsVariableNameValuePair, IFlowValueHolderPM, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region Constructors

        /// <summary>
        /// Default pair: null name and value, deletable.
        /// </summary>
        public DmsVariableNameStringValuePair()
            : this(null, null, true)
        {
        }

        /// <summary>
        /// The notices fired here reach nobody, since no handler can be attached before
        /// construction ends.
        /// </summary>
        public DmsVariableNameStringValuePair(string name, string value, bool isDeletable)
        {
            this.IsRunTimeValueUndefined = false;
            this.IsEncrypted = false;
            this.Name = name;
            this.RunValue = value;
            this.IsDeletable = isDeletable;
        }

        #endregion
        #region IDmsVariableNameStringValuePair Members

        private const string VALUE_PROPERTY_NAME = "RunValue";

        private string _name;
        private bool _isUndefined = false;
        private object _value;
        private bool _isDeletable;
        private bool _isEncrypted;

        /// <summary>
        /// Unlike RunValue, this setter and the other flag setters raise their notice even when the
        /// value is unchanged.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                FirePropertyChanged("Name");
            }
        }
        public bool IsRunTimeValueUndefined
        {
            get
            {
                return _isUndefined;
            }
            set
            {
                _isUndefined = value;
                FirePropertyChanged("IsRunTimeValueUndefined");
            }
        }

        /// <summary>
        /// Compared with == on object, which is reference equality, so an equal string held in a
        /// different instance still counts as a change.
        /// </summary>
        public object RunValue
        {
            get
            {
                return _value;
            }
            set
            {
                if (value == _value)
                    return;

                _value = value;
                FirePropertyChanged(VALUE_PROPERTY_NAME);
                // HasRunTimeValue has no setter, so its notice is raised here whenever the value
                // changes.
                FirePropertyChanged("HasRunTimeValue");
            }
        }

        /// <summary>
        /// Fixed at construction through the private setter.
        /// </summary>
        public bool IsDeletable
        {
            get
            {
                return _isDeletable;
            }
            private set
            {
                _isDeletable = value;
                FirePropertyChanged("IsDeletable");
            }
        }

        #endregion

        /// <summary>
        /// base.ToString() is object's, giving the full type name, as in
        /// "FendeVel.Unity.IntegrationServers.Objects.DmsVariableNameStringValuePair|Value=abc";
        /// Name is not included.
        /// </summary>
        public override string ToString()
        {
            return
                string.Format(
                    "{0}|Value={1}",
                    base.ToString(),
                    RunValue);
        }

        private void FirePropertyChanged(string name)
        {
            if (null != PropertyChanged)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        #region IFlowValueHolderPM Members

        /// <summary>
        /// True for any non-null value, including an empty string, and independent of
        /// IsRunTimeValueUndefined.
        /// </summary>
        public bool HasRunTimeValue
        {
            get { return RunValue != null; }
        }

        public bool IsEncrypted
        {
            get
            {
                return _isEncrypted;
            }
            set
            {
                _isEncrypted = value;
                FirePropertyChanged("IsEncrypted");
            }
        }

        #endregion
    }
}

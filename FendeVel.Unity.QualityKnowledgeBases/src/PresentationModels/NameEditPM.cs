/*
 * Holds an editable name whose setter trims input and raises a change notification only when the
 * stored value changes; InitialName seeds that same path.
 */
using System;
using System.ComponentModel;

namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
    public class NameEditPM : INameEditPM, INotifyPropertyChanged
    {
        protected string name;

        string initialName;
        public string InitialName
        {
            get { return initialName; }
            set
            {
                initialName = value;
                // Goes through the Name setter, so the initial value is trimmed and announced.
                Name = initialName;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                // Trims only non-empty input: null and empty are stored as given, "  ab " becomes
                // "ab", and whitespace alone becomes empty.
                string tmp = value;
                if (!string.IsNullOrEmpty(tmp))
                {
                    tmp = tmp.Trim();
                }
                if (name != tmp)
                {
                    name = tmp;
                    UpdateName();
                }
            }
        }

        /// <summary>
        /// Virtual so derived editors can raise further notifications when the name changes.
        /// </summary>
        protected virtual void UpdateName()
        {
            FirePropertyChanged("Name");
        }

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(String propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        #endregion  // INotifyProperChange implementation


    }
}

/*
 * Row model for one checkable entry: it holds the displayed value and a tick state that raises a
 * change notification when it actually changes.
 */
using System.ComponentModel;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PropertyItemControls.Controls.CategoryMultiSelectionView
{
    /// <summary>
    /// Presentation model for an item in a CategoryMultiSelectionViewPM
    /// </summary>
    public class SelectionItemPM : INotifyPropertyChanged
    {

        #region fields

        private IUnityContainer container;
        private bool isSelected;

        #endregion

        /// <summary>
        /// Value of IsSelected property
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                // Writing the current value raises nothing, so only real tick changes reach the
                // owner.
                if (isSelected != value)
                {
                    isSelected = value;
                    FirePropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Value of Item property
        /// </summary>
        public object Item { get; private set; }


        public SelectionItemPM(IUnityContainer container, object item, bool isSelected)
        {
            this.container = container;

            // set up fields
            Item = item;
            // The field is set directly, so the starting tick raises no notification.
            this.isSelected = isSelected;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}

/*
 * Base presenter for view objects. The one-argument OnViewInfo forwards to the overridable
 * two-argument form with a null item, and derived classes raise PropertyChanged through Notify.
 */
using System;
using System.ComponentModel;

namespace FendeVel.Platform.General
{
    /// <summary>Presentation wrapper</summary>
    public class Presenter : IPresenter, INotifyPropertyChanged
    {
        /// <summary>On view info</summary>
        public virtual void OnViewInfo(String info, object item) { }

        /// <summary>On view info</summary>
        public void OnViewInfo(String info) { OnViewInfo(info, null); }

        #region INotifyPropertyChanged Members
        /// <summary>Event if property changes</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Notify property changed</summary>
        protected void Notify(String propertyName)
        {
            // With no subscribers the event field is null, so this check prevents a
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

    }
}

using System;
using System.ComponentModel;

namespace FendeVel.Unity.Common.Views.Options
{
    /// <summary>
    /// Base of the options pages: the page's name and view, and its Save.
    /// </summary>
    public abstract class AbstractOptionsPresenter : IOptionsPanelPresenter, INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void FirePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Releases what the page holds when the options dialog closes; nothing by default.</summary>
        public virtual void Dispose()
        {
        }

        public string Name { get; protected set; }

        public object View { get; protected set; }

        public abstract void Save();
    }
}

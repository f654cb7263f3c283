using System;
using System.Collections.ObjectModel;

using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.Common.Views.ProgressLog
{
    /// <summary>
    /// Keeps the entries of a progress manager in a list the view shows; entries added on a worker
    /// thread are moved to the view's thread.
    /// </summary>
    public class ProgressLogPresenter : IProgressLogPresenter
    {
        private ProgressManager _progressManager;
        private ProgressLogView _view;

        public ProgressLogPresenter(ProgressLogView view)
        {
            _view = view;
            Entries = new ObservableCollection<string>();
            // The view binds to Entries through this presenter.
            view.DataContext = this;
        }

        public object View
        {
            get { return _view; }
        }

        public ObservableCollection<string> Entries { get; private set; }

        public ProgressManager ProgressManager
        {
            get { return _progressManager; }
            set
            {
                // Detached first, so the old manager stops adding to the list.
                if (_progressManager != null)
                    _progressManager.LogEntryAdded -= HandleLogEntryAdded;
                _progressManager = value;
                Entries.Clear();
                if (_progressManager != null)
                {
                    // Entries already logged are shown first, then new ones as they arrive.
                    foreach (var entry in _progressManager.LogEntries)
                        Entries.Add(Format(entry.Key, entry.Value));
                    _progressManager.LogEntryAdded += HandleLogEntryAdded;
                }
            }
        }

        private void HandleLogEntryAdded(object sender, ProgressLogEntryEventArgs e)
        {
            string line = Format(e.Level, e.Message);
            // Entries is bound to the view and changes only on the view's thread. Entries from
            // other threads are posted there and appear later, in the order they were posted.
            if (_view.Dispatcher.CheckAccess())
                Entries.Add(line);
            else
                _view.Dispatcher.BeginInvoke(new Action(() => Entries.Add(line)));
        }

        /// <summary>
        /// Example: a level and "Copied 3 items" give the level's text, then ": ", then "Copied 3
        /// items".
        /// </summary>
        private static string Format(LogLevel level, string message)
        {
            return level + ": " + message;
        }
    }
}

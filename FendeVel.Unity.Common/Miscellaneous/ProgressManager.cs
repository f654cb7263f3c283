using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;

namespace FendeVel.Unity.Common.Miscellaneous
{
    /// <summary>
    /// Progress of a long operation running on a worker thread: the percentage and message, a
    /// log of entries, an item counter, and a cancel request the worker polls. The window showing
    /// the progress gives the dispatcher prompts are shown on.
    /// </summary>
    public class ProgressManager
    {
        private readonly object _lock = new object();
        private readonly List<KeyValuePair<LogLevel, string>> _entries = new List<KeyValuePair<LogLevel, string>>();
        private int _minimum;
        private int _maximum = 100;

        public event ProgressChangedEventHandler ProgressChanged;
        public event EventHandler<ProgressLogEntryEventArgs> LogEntryAdded;

        public bool CancelRequested { get; private set; }
        public int CurrentItemIndex { get; private set; }
        public int TotalItemCount { get; private set; }
        public int Percent { get; private set; }
        // Kept untyped so the manager can be made where no window can be.
        private object _progressUIWindow;

        public Window ProgressUIWindow
        {
            get { return (Window)_progressUIWindow; }
            set { _progressUIWindow = value; }
        }

        /// <summary>The dispatcher of the progress window, else of the current thread.</summary>
        public Dispatcher ProgressUIDispatcher
        {
            get { return _progressUIWindow != null ? ((DispatcherObject)_progressUIWindow).Dispatcher : Dispatcher.CurrentDispatcher; }
        }

        public IList<KeyValuePair<LogLevel, string>> LogEntries
        {
            get { lock (_lock) { return _entries.ToArray(); } }
        }

        public void RequestCancel()
        {
            CancelRequested = true;
        }

        public void AddLogEntry(LogLevel level, string message)
        {
            lock (_lock)
            {
                _entries.Add(new KeyValuePair<LogLevel, string>(level, message));
            }
            EventHandler<ProgressLogEntryEventArgs> handler = LogEntryAdded;
            if (handler != null)
                handler(this, new ProgressLogEntryEventArgs(level, message));
        }

        /// <summary>Counts items from 0 to count, mapped onto the percentages minimum..maximum.</summary>
        public void InitializeItemCounter(int minimum, int maximum, int count)
        {
            _minimum = minimum;
            _maximum = maximum;
            TotalItemCount = count;
            CurrentItemIndex = 0;
        }

        /// <summary>Moves to the next item and reports its share of the progress.</summary>
        public void IncrementProgress(string message)
        {
            CurrentItemIndex++;
            int percent = TotalItemCount <= 0 ? _maximum : _minimum + (_maximum - _minimum) * Math.Min(CurrentItemIndex, TotalItemCount) / TotalItemCount;
            ReportProgress(percent, message);
        }

        /// <summary>Reports a percentage (-1 when unknown) and a message.</summary>
        public void ReportProgress(int percent, string message)
        {
            Percent = percent;
            ProgressChangedEventHandler handler = ProgressChanged;
            if (handler != null)
                handler(this, new ProgressChangedEventArgs(percent, message));
        }
    }

    public class ProgressLogEntryEventArgs : EventArgs
    {
        public ProgressLogEntryEventArgs(LogLevel level, string message)
        {
            Level = level;
            Message = message;
        }

        public LogLevel Level { get; private set; }
        public string Message { get; private set; }
    }
}

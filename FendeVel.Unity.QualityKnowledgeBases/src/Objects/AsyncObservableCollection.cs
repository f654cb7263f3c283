using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading;
using System.Windows;

namespace FendeVel.Unity.QualityKnowledgeBases.Objects
{
    /// <summary>
    /// An observable collection that raises its change events on the thread that created it, so
    /// bound views can be updated from worker threads.
    /// </summary>
    public class AsyncObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Captured when the collection is constructed; if that happens where no context is set,
        /// this is null and events are raised on the calling thread.
        /// </summary>
        private SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

        public AsyncObservableCollection()
        {
        }

        public AsyncObservableCollection(IEnumerable<T> list)
            : base(list)
        {
        }
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Compares against the creator's context: a match raises the event inline, otherwise
            // it is sent synchronously, so handlers run before the change has returned.
            if (_synchronizationContext == null || SynchronizationContext.Current == _synchronizationContext)
            {
                // Execute the CollectionChanged event on the current thread
                RaiseCollectionChanged(e);
            }
            else
            {
                // Send the CollectionChanged event to the creator thread
                _synchronizationContext.Send(new SendOrPostCallback(RaiseCollectionChanged), e);
            }
        }

        private void RaiseCollectionChanged(object param)
        {
            // We are in the creator thread, call the base implementation directly
            base.OnCollectionChanged((NotifyCollectionChangedEventArgs) param);
        }

        protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (_synchronizationContext == null || SynchronizationContext.Current == _synchronizationContext)
            {
                // Execute the PropertyChanged event on the current thread
                RaisePropertyChanged(e);
            }
            else
            {
                // Post the PropertyChanged event on the creator thread
                _synchronizationContext.Post(new SendOrPostCallback(RaisePropertyChanged), e);
            }
        }
        private void RaisePropertyChanged(object param)
        {
            // We are in the creator thread, call the base implementation directly
            base.OnPropertyChanged((System.ComponentModel.PropertyChangedEventArgs) param);
        }

    }
}

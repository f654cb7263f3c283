/*
 * Base class for lists that load data on a BackgroundWorker and then build their view models on
 * the UI thread. Refresh starts the worker, OnDoWork calls LoadData, and for a run not cancelled
 * OnRunWorkerCompleted posts UpdateViewPM to the dispatcher captured at construction. Aggregator
 * events about entities reach virtual hooks through the Handle methods. LoadData, UpdateViewPM and
 * every hook run under one static lock, so loads and event handling are serialized across all
 * instances; Dispose unsubscribes and detaches the worker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Threading;
using FendeVel.Unity.Common.Interfaces;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.QualityKnowledgeBases.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Services;

namespace FendeVel.Unity.QualityKnowledgeBases.PresentationModels
{
    public class ListPM : INotifyPropertyChanged, IDisposable
    {
        #region Fields
        /// <summary>
        /// One signal per list instance. Set after each background load
        /// and waited on by Cancel.
        /// </summary>
        AutoResetEvent autoEvent = new AutoResetEvent(false);
        /// <summary>
        /// Static, so one lock is shared by every ListPM; a load in one list holds up event
        /// handling and loads in all the others.
        /// </summary>
        static byte[] mutex = new byte[0];

        protected IUnityContainer container;

        protected IQKBIconService svcIcon;

        protected IEventAggregator aggregator;

        protected IQKBLocaleService svcLocale;

        protected IQKBLocale locale;

        /// <summary>
        /// Cleared by Refresh and set by Dispose while a load runs; derived classes can read it.
        /// </summary>
        protected bool isCanceld;
        #endregion

        #region Constructors
        public ListPM(IUnityContainer container, IQKBIconService svcIcon, IEventAggregator aggregator, IQKBLocaleService svcLocale)
        {
            this.container = container;
            this.svcIcon = svcIcon;
            this.aggregator = aggregator;
            this.svcLocale = svcLocale;

            // Cancellation support must be on, otherwise CancelAsync in Cancel and Dispose throws
            // InvalidOperationException.
            runJobThread = new BackgroundWorker();
            runJobThread.WorkerSupportsCancellation = true;
            runJobThread.DoWork += OnDoWork;
            runJobThread.RunWorkerCompleted += OnRunWorkerCompleted;

            // Captured here, so instances must be built on the UI thread for later BeginInvoke
            // calls to reach it.
            uiDispatcher = Dispatcher.CurrentDispatcher;

            // Changed events run on the publisher's thread, the rest on the UI thread; all still
            // take the shared lock.
            this.aggregator.GetEvent<QKBEntityAddedEvent>().Subscribe(HandleEntityAdded, ThreadOption.UIThread);
            this.aggregator.GetEvent<QKBEntityChangedEvent>().Subscribe(HandleEntityModified, ThreadOption.PublisherThread);
            this.aggregator.GetEvent<QKBEntityDeletedEvent>().Subscribe(HandleEntityDeleted, ThreadOption.UIThread);
            this.aggregator.GetEvent<QKBEntityRenamedEvent>().Subscribe(HandleEntityRenamed, ThreadOption.UIThread);
            this.aggregator.GetEvent<QKBEntityLockedEvent>().Subscribe(HandleEntityLocked, ThreadOption.UIThread);
            this.aggregator.GetEvent<QKBEntityUnlockedEvent>().Subscribe(HandleEntityUnlocked, ThreadOption.UIThread);

            // Starts true without a notification, so a new list reports loading until its first
            // load completes.
            isLoading = true;
        }
        #endregion

        #region Properties for binding
        public IList Items { get; protected set; }

        protected BackgroundWorker runJobThread;

        protected Dispatcher uiDispatcher;

        protected bool isLoading;
        public bool IsLoading
        {
            get { return isLoading; }
            protected set
            {
                if (isLoading != value)
                {
                    isLoading = value;
                    // Notifies through the dispatcher so the setter can run off the UI thread.
                    // Clearing uses Loaded priority, lower than Normal, so an UpdateViewPM call
                    // posted just before runs first and the view is filled before IsLoading turns
                    // false.
                    uiDispatcher.BeginInvoke((isLoading) ? DispatcherPriority.Normal : DispatcherPriority.Loaded, new ThreadStart(() => { FirePropertyChanged("IsLoading"); }));
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Ignored while a load is running. Resetting the signal makes Cancel wait for this run
        /// rather than an earlier one.
        /// </summary>
        public virtual void Refresh()
        {
            if (!runJobThread.IsBusy)
            {
                IsLoading = true;
                isCanceld = false;
                autoEvent.Reset();
                runJobThread.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Requests cancellation and blocks the caller, under a wait cursor, until the running load
        /// signals this list's event.
        /// </summary>
        public void Cancel()
        {
            // Only flags the request; a LoadData already running is not interrupted.
            runJobThread.CancelAsync();
            using (new WaitCursor())
            {
                if (runJobThread.IsBusy)
                {
                    // Returns once OnDoWork signals after LoadData; if the load ends after the
                    // IsBusy check, the event is already set and the wait returns at once.
                    autoEvent.WaitOne();
                }
            }
        }

        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            lock (mutex)
            {
                LoadData();
            }
            // Checked only after LoadData returns; flagging the result as cancelled makes
            // OnRunWorkerCompleted skip UpdateViewPM.
            if (runJobThread.CancellationPending)
            {
                e.Cancel = true;
            }
            // Set whether or not the run was cancelled, releasing any caller blocked in Cancel.
            autoEvent.Set();
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled)
            {
                uiDispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(
                        () =>
                        {
                            lock (mutex)
                            {
                                UpdateViewPM();
                            }
                        }));
            }
            // Cleared for cancelled runs too.
            IsLoading = false;
        }
        #endregion  // Methods

        #region  Virtual part.
        /// <summary>
        /// Accepts an entity when the list has no locale, the entity has none, or the entity's
        /// locale ID lies on the chain from the list's locale up through Parent; null entities are
        /// rejected. Example: with list locale A whose parent is B, an entity in A or B is handled,
        /// while one in a child of A or an unrelated locale is not.
        /// </summary>
        protected virtual bool ShouldHandle(IQKBEntity entity)
        {
            var handle = entity != null;
            if (handle && locale != null && entity.Locale != null)
            {
                IQKBLocale localeTmp = locale;
                while (localeTmp != null)
                {
                    if (localeTmp.ID == entity.Locale.ID)
                    {
                        break;
                    }
                    localeTmp = localeTmp.Parent;
                }
                handle = localeTmp != null;
            }
            return handle;
        }

        protected void HandleEntityAdded(IQKBEntity entity)
        {
            lock (mutex)
            {
                OnEntityAdded(entity);
            }
        }

        protected void HandleEntityDeleted(IQKBEntity entity)
        {
            lock (mutex)
            {
                OnEntityDeleted(entity);
            }
        }

        protected void HandleEntityModified(IQKBEntity entity)
        {
            lock (mutex)
            {
                OnEntityModified(entity);
            }
        }

        protected void HandleEntityRenamed(RenamedEventArgs renamedArgs)
        {
            lock (mutex)
            {
                OnEntityRenamed(renamedArgs);
            }
        }

        protected void HandleEntityLocked(IQKBEntity entity)
        {
            lock (mutex)
            {
                OnEntityLocked(entity);
            }
        }

        protected void HandleEntityUnlocked(IQKBEntity entity)
        {
            lock (mutex)
            {
                OnEntityUnlocked(entity);
            }
        }

        protected virtual void OnEntityAdded(IQKBEntity entity)
        {
        }

        protected virtual void OnEntityDeleted(IQKBEntity entity)
        {
        }

        protected virtual void OnEntityModified(IQKBEntity entity)
        {
        }

        protected virtual void OnEntityRenamed(RenamedEventArgs renamedArgs)
        {
        }

        protected virtual void OnEntityLocked(IQKBEntity entity)
        {
        }

        protected virtual void OnEntityUnlocked(IQKBEntity entity)
        {
        }

        protected virtual void LoadData()
        {
            
        }

        protected virtual void UpdateViewPM()
        {
            
        }

        /// <summary>
        /// Returns null by default; derived lists supply the lookup.
        /// </summary>
        public virtual object LocateItemPM(object oldItem)
        {
            return null;
        }
        #endregion  //  virtual functions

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

        #region IDisposable implmentation
        /// <summary>
        /// Requests cancellation of a running load without waiting, and detaches the worker
        /// handlers so a load finishing later does not reach UpdateViewPM.
        /// </summary>
        public virtual void Dispose()
        {
            aggregator.GetEvent<QKBEntityAddedEvent>().Unsubscribe(HandleEntityAdded);
            aggregator.GetEvent<QKBEntityChangedEvent>().Unsubscribe(HandleEntityModified);
            aggregator.GetEvent<QKBEntityDeletedEvent>().Unsubscribe(HandleEntityDeleted);
            aggregator.GetEvent<QKBEntityRenamedEvent>().Unsubscribe(HandleEntityRenamed);
            aggregator.GetEvent<QKBEntityLockedEvent>().Unsubscribe(HandleEntityLocked);
            aggregator.GetEvent<QKBEntityUnlockedEvent>().Unsubscribe(HandleEntityUnlocked);
            if (isLoading)
            {
                isCanceld = true;
                runJobThread.CancelAsync();
            }
            runJobThread.DoWork -= OnDoWork;
            runJobThread.RunWorkerCompleted -= OnRunWorkerCompleted;

        }
        #endregion
    }
}

/*
 * Drives a periodic refresh with a System.Timers.Timer whose interval and on/off state come from
 * the application settings. On each tick it publishes RefreshDMSEvent through the event
 * aggregator, when IsPublishingRefreshEvent is set, and then raises TimerTick. The timer runs only
 * while both IsActive and IsLoggedIn allow it. Setting IsLoggedIn does not start the timer, so
 * Start must be called after login. OptionChangedEvent notifications reapply the settings at run
 * time, and Dispose stops the timer and drops that subscription.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Timers;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Properties;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.IntegrationServers.Events;
using FendeVel.Unity.IntegrationServers.Views.DMSOptions;

namespace FendeVel.Unity.IntegrationServers.Services
{
    public class TimerService : ITimerService
    {

        private IEventAggregator _aggregator;
        private Timer _timer;
        private int _intervalAutoRefresh;

        bool _isActive;

        public bool IsLoggedIn
        {
            get { return _isLoggedIn; }
            set 
            {
                if (_isLoggedIn == value) return;
                _isLoggedIn = value;
                OnPropertyChanged("IsLoggedIn");
            }
        }
        bool _isLoggedIn;

        public TimerService(IEventAggregator aggregator)
        {
            // This goes through the virtual property, so a subclass override that ignores the
            // setter keeps its own value.
            IsPublishingRefreshEvent = true;
            _intervalAutoRefresh = Properties.Settings.Default.IntervalAutoRefresh;
            _aggregator = aggregator;
            // The setting is in seconds, so a value of 30 becomes an interval of 30000
            // milliseconds.
            _timer = new Timer(TimeSpan.FromSeconds(_intervalAutoRefresh).TotalMilliseconds);
            _timer.Elapsed += new ElapsedEventHandler(OnInterval);
            // _isLoggedIn is still false here, so this only records the flag and never starts the
            // timer.
            IsActive = Properties.Settings.Default.IsAutoRefresh;
            _isLoggedIn = false;
            _aggregator.GetEvent<OptionChangedEvent>().Subscribe(HandleOptionsChanged);
        }

        void HandleOptionsChanged(IList<string> options)
        {
            // Only the two auto-refresh option names are acted on and any other name is ignored;
            // each value is reread from Settings, not taken from the list.
            foreach (string option in options)
            {
                if (option == DMSOptionsPresenter.IS_AUTO_REFRESH)
                {
                    IsActive = Properties.Settings.Default.IsAutoRefresh;
                }
                else if (option == DMSOptionsPresenter.INTERVAL_AUTO_REFRESH)
                {
                    _intervalAutoRefresh = Properties.Settings.Default.IntervalAutoRefresh;
                    _timer.Interval = TimeSpan.FromSeconds(_intervalAutoRefresh).TotalMilliseconds;
                }
            }
        }

        /// <summary>
        /// System.Timers.Timer normally raises this on a thread-pool thread, so subscribers of both
        /// RefreshDMSEvent and TimerTick run off the UI thread.
        /// </summary>
        void OnInterval(object source, ElapsedEventArgs args)
        {
            if (IsPublishingRefreshEvent)
            {
                _aggregator.GetEvent<RefreshDMSEvent>().Publish(null);
            }
            if (TimerTick != null)
            {
                TimerTick(this);
            }
        }

        /// <summary>
        /// Fires every time the timer ticks
        /// </summary>
        public event TimerTickEventHandler TimerTick;

        /// <summary>
        /// Specifies whether or not this timer will fire the refresh DMS event when it ticks
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set 
            { 
                if(_isActive == value) return;
                _isActive = value;
                // While logged out the value is only stored, and the timer is started later by
                // Start.
                if (_isLoggedIn)
                {
                    if (!_isActive)
                        _timer.Stop();
                    else
                        _timer.Start();
                }
                OnPropertyChanged("IsActive");
            }
        }
        /// <summary>
        /// Starts the timer
        /// </summary>
        public void Start()
        {
            if(IsActive && IsLoggedIn)
                _timer.Start();
        }
        /// <summary>
        /// Stops the timer
        /// </summary>
        public void Stop()
        {
            _timer.Stop();
        }

        /// <summary>
        /// Dispose this object
        /// </summary>
        public void Dispose()
        {
            _timer.Stop();
            // This pairs with the subscription made in the constructor.
            _aggregator.GetEvent<OptionChangedEvent>().Unsubscribe(HandleOptionsChanged);
        }

        public event PropertyChangedEventHandler PropertyChanged;
        void OnPropertyChanged(string name)
        {
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        public virtual bool IsPublishingRefreshEvent
        {
            get
            {
                return _isPublishingRefreshEvent;
            }

            set
            {
                if (_isPublishingRefreshEvent == value)
                {
                    return;
                }

                _isPublishingRefreshEvent = value;

                OnPropertyChanged("IsPublishingRefreshEvent");
            }
        }

        bool _isPublishingRefreshEvent;
        
    }
}

/*
 * Declares a timer that raises TimerTick and is run by Start and Stop. It reports property changes
 * and is disposed by its owner.
 */
using System;
using System.ComponentModel;

namespace FendeVel.Unity.Common.Services
{
    public interface ITimerService : IDisposable, INotifyPropertyChanged
    {
        bool IsLoggedIn { get; set; }
        event TimerTickEventHandler TimerTick;
        bool IsActive { get; set; }
        void Start();
        void Stop();
        bool IsPublishingRefreshEvent { get; set; }
    }
}

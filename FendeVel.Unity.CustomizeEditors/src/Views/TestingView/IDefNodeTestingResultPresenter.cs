/*
 * Declares a presenter for a test result that can get or set the result, reports whether it is
 * cached, and raises property change notifications.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.TestingView
{
    using System;
    using System.ComponentModel;

    using FendeVel.Unity.Common.View;
    using FendeVel.Unity.CustomizeEditors.PresentationModels;

    public interface IDefNodeTestingResultPresenter : IViewPresenter, INotifyPropertyChanged, IDisposable
    {
        ITestResult Result {get; set;}
        bool IsResultCached {get;}
    }
}

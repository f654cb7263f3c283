/*
 * Declares a disposable view contract whose only other member is a write-only Model.
 */
using System;
using FendeVel.Unity.CustomizeEditors.PresentationModels;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult.TestResultView
{
    public interface ITestResultView : IDisposable
    {
        object Model { set;}
    }

}

/*
 * Declares three view contracts, each of which accepts only a write-only Model object. Only the
 * tree data table view also extends IDisposable, so only its implementations must be disposed by
 * their owner.
 */
using System;
using FendeVel.Utilities;
using FendeVel.DataManagement;

using FendeVel.Unity.Common.View;
using FendeVel.Unity.CustomizeEditors.PresentationModels;
using FendeVel.Unity.CustomizeEditors.Resources;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;
using FendeVel.Unity.CustomizeEditors.Views.TestingView;

namespace FendeVel.Unity.CustomizeEditors.Views.TestResultView
{
    public interface ISLNView
    {
        object Model { set; }
    }

    public interface ISLNCompareDialogView
    {
        object Model { set; }
    }


    public interface ITreeDataTableTestView : IDisposable
    {
        object Model { set; }
    }
}

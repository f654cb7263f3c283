using System;
using System.ComponentModel;

namespace FendeVel.Unity.Common.Views.FindPane2012
{
    /// <summary>
    /// A find pane over a grid: its view, and a "Close" property change when the user closes the pane.
    /// </summary>
    public interface IFindPanePresenter : INotifyPropertyChanged, IDisposable
    {
        object View { get; }

        void FocusToInput();
    }
}

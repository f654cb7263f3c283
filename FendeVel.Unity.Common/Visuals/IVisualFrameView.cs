using System;
using System.ComponentModel;

namespace FendeVel.Unity.Common.Visuals
{
    /// <summary>
    /// A frame a visual is shown in (a window of its own, or a place in a region): shows, activates and closes it.
    /// </summary>
    public interface IVisualFrameView
    {
        IVisualPresenter Visual { get; set; }

        void Show();

        bool Activate();

        void Close();

        event CancelEventHandler Closing;

        event EventHandler Closed;
    }
}

using System;

namespace FendeVel.Unity.Common.Visuals
{
    /// <summary>
    /// Presents a visual in a frame: shows it, tells whether it is visible and active, and closes it (false when
    /// the visual refused to close).
    /// </summary>
    public interface IVisualFramePresenter
    {
        IVisualPresenter Visual { get; set; }

        bool IsActive { get; }

        bool IsVisible { get; }

        void Show();

        bool Close();

        event EventHandler Closed;
    }
}

using System.Windows;

namespace FendeVel.Unity.Common.Views.ProgressIndicatorView
{
    /// <summary>
    /// A progress indicator a view embeds while it loads: a title, a bar (running, or indeterminate), and an
    /// optional cancel button and details.
    /// </summary>
    public interface IProgressIndicatorPresenter
    {
        object View { get; }

        string Title { get; set; }

        bool IsIndeterminate { get; set; }

        Visibility CancelButtonVisibility { get; set; }

        bool DetailsVisible { get; set; }

        Visibility Visibility { get; set; }
    }
}

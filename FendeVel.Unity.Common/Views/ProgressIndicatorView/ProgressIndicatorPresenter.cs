using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.Common.Views.ProgressIndicatorView
{
    /// <summary>
    /// The progress indicator: a title above a progress bar, a cancel button and a details line, as set.
    /// </summary>
    public class ProgressIndicatorPresenter : IProgressIndicatorPresenter
    {
        private readonly StackPanel view = new StackPanel { Margin = new Thickness(4) };
        private readonly TextBlock title = new TextBlock();
        /// <summary>
        /// Runs from 0 to 100.
        /// </summary>
        private readonly ProgressBar bar = new ProgressBar { Height = 14, Minimum = 0, Maximum = 100 };
        private readonly Button cancel = new Button { Content = "Cancel", HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 75 };
        /// <summary>
        /// Collapsed until DetailsVisible is set, so it takes no room at first.
        /// </summary>
        private readonly TextBlock details = new TextBlock { Visibility = Visibility.Collapsed };

        public ProgressIndicatorPresenter()
        {
            // Stacked top to bottom in this order: title, bar, details, then the cancel button.
            view.Children.Add(title);
            view.Children.Add(bar);
            view.Children.Add(details);
            view.Children.Add(cancel);
        }

        public object View
        {
            get { return view; }
        }

        public string Title
        {
            get { return title.Text; }
            set { title.Text = value; }
        }

        public bool IsIndeterminate
        {
            get { return bar.IsIndeterminate; }
            set { bar.IsIndeterminate = value; }
        }

        public Visibility CancelButtonVisibility
        {
            get { return cancel.Visibility; }
            set { cancel.Visibility = value; }
        }

        public bool DetailsVisible
        {
            get { return details.Visibility == Visibility.Visible; }
            // Collapsed rather than Hidden, so the panel closes up when the details are off.
            set { details.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public Visibility Visibility
        {
            get { return view.Visibility; }
            // Applies to the whole stack, not to a single part.
            set { view.Visibility = value; }
        }
    }
}

using System.Windows;

namespace FendeVel.Unity.Common
{
    /// <summary>Finds the window a view is shown in, to own the dialogs it opens.</summary>
    public static class WindowHelper
    {
        /// <summary>The window holding the view; the main window when the view is not in one.</summary>
        public static Window GetParentWindow(this object view)
        {
            DependencyObject element = view as DependencyObject;
            Window window = element == null ? null : Window.GetWindow(element);
            if (window == null && Application.Current != null)
                window = Application.Current.MainWindow;
            return window;
        }
    }
}

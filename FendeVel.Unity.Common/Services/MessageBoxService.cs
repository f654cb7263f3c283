/*
 * Sends each overload to the five-argument owner form. When not given, the caption defaults to
 * empty, the button to OK and the image to none. That form picks the owner and then calls the WPF
 * MessageBox.
 */
using System.Windows;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>
    /// Shows messages in the standard message box, over the given window or else over the application's main window.
    /// </summary>
    public class MessageBoxService : IMessageBoxService
    {
        public MessageBoxResult Show(string message)
        {
            return Show(null, message, string.Empty, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public MessageBoxResult Show(string message, string caption)
        {
            return Show(null, message, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public MessageBoxResult Show(string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            return Show(null, message, caption, button, image);
        }

        public MessageBoxResult Show(Window owner, string message)
        {
            // Goes through the three-argument owner form, which adds the OK button and no image.
            return Show(owner, message, string.Empty);
        }

        public MessageBoxResult Show(Window owner, string message, string caption)
        {
            return Show(owner, message, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public MessageBoxResult Show(Window owner, string message, string caption, MessageBoxButton button, MessageBoxImage image)
        {
            // Application.Current is null when no WPF application is running; the box is then
            // shown without an owner.
            if (owner == null && Application.Current != null)
            {
                Window main = Application.Current.MainWindow;
                // A main window that is not visible is skipped, leaving the box ownerless.
                if (main != null && main.IsVisible) owner = main;
            }
            // A null message or caption becomes an empty string before MessageBox is called.
            return owner != null
                ? MessageBox.Show(owner, message ?? string.Empty, caption ?? string.Empty, button, image)
                : MessageBox.Show(message ?? string.Empty, caption ?? string.Empty, button, image);
        }
    }
}

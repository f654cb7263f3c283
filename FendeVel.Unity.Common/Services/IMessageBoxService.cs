using System.Windows;

namespace FendeVel.Unity.Common.Services
{
    /// <summary>
    /// Shows a message to the user and returns the button the user chose.
    /// </summary>
    public interface IMessageBoxService
    {
        MessageBoxResult Show(string message);

        MessageBoxResult Show(string message, string caption);

        MessageBoxResult Show(string message, string caption, MessageBoxButton button, MessageBoxImage image);

        MessageBoxResult Show(Window owner, string message);
        MessageBoxResult Show(Window owner, string message, string caption);

        MessageBoxResult Show(Window owner, string message, string caption, MessageBoxButton button, MessageBoxImage image);
    }
}

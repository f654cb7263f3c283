using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace FendeVel.Framework.Commands
{
    /// <summary>
    /// A command with what a menu item, button or key binding shows of it: text, icon, tool tip, key gesture,
    /// whether it is enabled, visible or checked.
    /// </summary>
    public interface IVisualCommand : ICommand
    {
        string Text { get; set; }

        ImageSource Icon { get; set; }

        string ToolTip { get; set; }

        KeyGesture KeyGesture { get; set; }

        bool IsEnabled { get; set; }

        bool IsChecked { get; set; }

        Visibility Visibility { get; set; }
    }
}

using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace FendeVel.Framework.Commands
{
    /// <summary>
    /// A command with what a menu item, button or key binding shows of it: text, icon, tool tip, key gesture (and
    /// its display text), whether it is checked and visible.
    /// </summary>
    public interface IVisualCommand : ICommand
    {
        string Text { get; }

        ImageSource Icon { get; }

        string ToolTip { get; }

        KeyGesture KeyGesture { get; }

        string KeyGestureText { get; }

        bool IsChecked { get; }

        Visibility Visibility { get; }
    }
}

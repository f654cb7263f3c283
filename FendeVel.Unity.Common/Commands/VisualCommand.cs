/*
 * Gives the studio a visual command type that passes every argument straight to the framework base
 * class and adds only the studio's IVisualCommand interface, so studio menus and tool bars can
 * hold it through either interface.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;

namespace FendeVel.Unity.Common.Commands
{
    /// <summary>
    /// The studio's visual command: runs its action while enabled and carries what its menu item or button shows.
    /// </summary>
    public class VisualCommand : FendeVel.Framework.Commands.VisualCommand, IVisualCommand
    {
        /// <summary>
        /// With no text, icon or gesture given, what the command shows comes wholly from the base
        /// class defaults.
        /// </summary>
        public VisualCommand(Action execute)
            : base(execute)
        {
        }

        public VisualCommand(Action execute, string text)
            : base(execute, text)
        {
        }

        public VisualCommand(Action execute, string text, KeyGesture keyGesture)
            : base(execute, text, keyGesture)
        {
        }

        public VisualCommand(Action execute, string text, ImageSource icon)
            : base(execute, text, icon)
        {
        }

        /// <summary>
        /// In this icon-only form the string is the tool tip, not the text, so the argument order
        /// decides which one is shown.
        /// </summary>
        public VisualCommand(Action execute, ImageSource icon, string toolTip)
            : base(execute, icon, toolTip)
        {
        }

        public VisualCommand(Action execute, string text, ImageSource icon, string toolTip)
            : base(execute, text, icon, toolTip)
        {
        }

        public VisualCommand(Action execute, string text, ImageSource icon, string toolTip, KeyGesture keyGesture)
            : base(execute, text, icon, toolTip, keyGesture)
        {
        }
    }
}

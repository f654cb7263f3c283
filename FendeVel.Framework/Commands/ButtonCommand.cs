using System;

namespace FendeVel.Framework.Commands
{
    /// <summary>
    /// The command of a dialog button: an action and the button's text. The default button answers Enter,
    /// the cancel button Escape.
    /// </summary>
    public class ButtonCommand : VisualCommand
    {
        private bool isDefault;
        private bool isCancel;

        public ButtonCommand(Action execute, string text)
            : base(execute, text)
        {
        }

        public bool IsDefault
        {
            get { return isDefault; }
            set
            {
                isDefault = value;
                OnPropertyChanged("IsDefault");
            }
        }

        public bool IsCancel
        {
            get { return isCancel; }
            set
            {
                isCancel = value;
                OnPropertyChanged("IsCancel");
            }
        }
    }
}

/*
 * Every property setter goes through Set, which stores a value only when it differs and then
 * raises PropertyChanged, so bound menu items and buttons refresh. IsEnabled also raises
 * CanExecuteChanged, which makes WPF ask CanExecute again and enable or disable the control.
 * IsActive also raises IsActiveChanged for an activity-monitoring composite command. Both Execute
 * overloads end in Execute(object), which runs the action only while CanExecute allows it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Practices.Composite;

namespace FendeVel.Framework.Commands
{
    /// <summary>
    /// A command that runs an action while it is enabled, with the text, icon, tool tip and key gesture its menu
    /// item or button shows. IsActive tells a composite command that monitors activity whether to run it.
    /// </summary>
    public class VisualCommand : IVisualCommand, IActiveAware, INotifyPropertyChanged
    {
        /// <summary>
        /// May be null; Execute then does nothing even while the command is enabled.
        /// </summary>
        private readonly Action execute;
        private string text;
        private ImageSource icon;
        private string toolTip;
        private KeyGesture keyGesture;
        /// <summary>
        /// Starts true, so a new command runs until IsEnabled is set to false.
        /// </summary>
        private bool isEnabled = true;
        private bool isChecked;
        private bool isActive;
        private Visibility visibility = Visibility.Visible;

        public VisualCommand(Action execute)
            : this(execute, null, null, null, null)
        {
        }

        public VisualCommand(Action execute, string text)
            : this(execute, text, null, null, null)
        {
        }

        public VisualCommand(Action execute, string text, KeyGesture keyGesture)
            : this(execute, text, null, null, keyGesture)
        {
        }

        public VisualCommand(Action execute, string text, ImageSource icon)
            : this(execute, text, icon, null, null)
        {
        }

        public VisualCommand(Action execute, ImageSource icon, string toolTip)
            : this(execute, null, icon, toolTip, null)
        {
        }

        public VisualCommand(Action execute, string text, ImageSource icon, string toolTip)
            : this(execute, text, icon, toolTip, null)
        {
        }

        /// <summary>
        /// Every other constructor chains here; any of text, icon, tool tip and key gesture may be
        /// null.
        /// </summary>
        public VisualCommand(Action execute, string text, ImageSource icon, string toolTip, KeyGesture keyGesture)
        {
            this.execute = execute;
            this.text = text;
            this.icon = icon;
            this.toolTip = toolTip;
            this.keyGesture = keyGesture;
        }

        public event EventHandler CanExecuteChanged;

        public event EventHandler IsActiveChanged;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Text
        {
            get { return text; }
            set { Set(ref text, value, "Text"); }
        }

        public ImageSource Icon
        {
            get { return icon; }
            set { Set(ref icon, value, "Icon"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { Set(ref toolTip, value, "ToolTip"); }
        }

        public KeyGesture KeyGesture
        {
            get { return keyGesture; }
            set { Set(ref keyGesture, value, "KeyGesture"); }
        }

        /// <summary>The key gesture as a menu shows it, e.g. "Ctrl+S".</summary>
        public string KeyGestureText
        {
            // Worked out on each read from the current UI culture; null when no gesture is set.
            get { return keyGesture == null ? null : keyGesture.GetDisplayStringForCulture(System.Globalization.CultureInfo.CurrentUICulture); }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                // Only a real change raises CanExecuteChanged, so setting the same value again
                // makes WPF re-query nothing.
                if (Set(ref isEnabled, value, "IsEnabled")) OnCanExecuteChanged();
            }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { Set(ref isChecked, value, "IsChecked"); }
        }

        public Visibility Visibility
        {
            get { return visibility; }
            set { Set(ref visibility, value, "Visibility"); }
        }

        public bool IsActive
        {
            get { return isActive; }
            set
            {
                // As with IsEnabled, listeners hear of IsActive only when the value actually
                // changes.
                if (Set(ref isActive, value, "IsActive")) IsActiveChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The parameter is ignored; an override can add conditions, and Execute goes through the
        /// override.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            return isEnabled;
        }

        /// <summary>Runs the command as a click would, if it is enabled.</summary>
        public void Execute()
        {
            Execute(null);
        }

        public virtual void Execute(object parameter)
        {
            // CanExecute is checked again here, so a direct call to Execute or Execute(null) does
            // nothing while the command is disabled.
            if (CanExecute(parameter) && execute != null) execute();
        }

        protected void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Uses the static object.Equals, so null on either side is handled. Example: setting Text
        /// from "Save" to "Save" returns false and raises nothing, while "Save" to "Open" stores
        /// the value, raises "Text" and returns true.
        /// </summary>
        private bool Set<T>(ref T field, T value, string propertyName)
        {
            if (Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }
    }
}

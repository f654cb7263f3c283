using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace FendeVel.Unity.Common.Commands
{
    /// <summary>
    /// A shared command of the studio (a menu or tool bar entry such as Refresh or Delete): it shows text, icon,
    /// tool tip and key gesture, and runs the commands that the views registered with it, only those of the
    /// active views. It can run when at least one of them can and it is itself enabled.
    /// </summary>
    public class CompoundCommand : CompositeCommand, IVisualCommand, INotifyPropertyChanged
    {
        private string text;
        private ImageSource icon;
        private string toolTip;
        private KeyGesture keyGesture;
        private bool isEnabled = true;
        private bool isChecked;
        private Visibility visibility = Visibility.Visible;

        public CompoundCommand(string text, ImageSource icon, string toolTip)
            : this(text, icon, toolTip, null)
        {
        }

        public CompoundCommand(string text, ImageSource icon, string toolTip, KeyGesture keyGesture)
            : base(true)
        {
            this.text = text;
            this.icon = icon;
            this.toolTip = toolTip;
            this.keyGesture = keyGesture;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Text
        {
            get { return text; }
            set { text = value; OnPropertyChanged("Text"); }
        }

        public ImageSource Icon
        {
            get { return icon; }
            set { icon = value; OnPropertyChanged("Icon"); }
        }

        public string ToolTip
        {
            get { return toolTip; }
            set { toolTip = value; OnPropertyChanged("ToolTip"); }
        }

        public KeyGesture KeyGesture
        {
            get { return keyGesture; }
            set { keyGesture = value; OnPropertyChanged("KeyGesture"); }
        }

        /// <summary>The key gesture as a menu shows it, e.g. "Ctrl+S".</summary>
        public string KeyGestureText
        {
            get { return keyGesture == null ? null : keyGesture.GetDisplayStringForCulture(System.Globalization.CultureInfo.CurrentUICulture); }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                OnPropertyChanged("IsEnabled");
                OnCanExecuteChanged();
            }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; OnPropertyChanged("IsChecked"); }
        }

        public Visibility Visibility
        {
            get { return visibility; }
            set { visibility = value; OnPropertyChanged("Visibility"); }
        }

        public override bool CanExecute(object parameter)
        {
            return isEnabled && base.CanExecute(parameter);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

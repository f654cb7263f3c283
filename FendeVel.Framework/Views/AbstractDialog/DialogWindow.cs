using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace FendeVel.Framework.Views.AbstractDialog
{
    /// <summary>
    /// The window of a dialog presenter: the presenter's content above a right-aligned row with one button per
    /// button command. The minimize and maximize boxes are shown on request.
    /// </summary>
    public class DialogWindow : Window
    {
        private readonly ContentControl contentHost = new ContentControl();
        private readonly StackPanel buttonRow = new StackPanel();
        private readonly ContentControl infoHost = new ContentControl();
        private Visibility minimizeVisibility = Visibility.Collapsed;
        private Visibility maximizeVisibility = Visibility.Collapsed;

        public DialogWindow()
        {
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            ShowInTaskbar = false;
            ResizeMode = ResizeMode.NoResize;
            buttonRow.Orientation = Orientation.Horizontal;
            buttonRow.HorizontalAlignment = HorizontalAlignment.Right;
            buttonRow.Margin = new Thickness(8);
            var panel = new DockPanel();
            // The bottom row: the info content (a Test button, a hint) on the left, the buttons on the right.
            var bottom = new DockPanel();
            infoHost.Margin = new Thickness(8);
            infoHost.VerticalAlignment = VerticalAlignment.Center;
            DockPanel.SetDock(infoHost, Dock.Left);
            bottom.Children.Add(infoHost);
            bottom.Children.Add(buttonRow);
            DockPanel.SetDock(bottom, Dock.Bottom);
            panel.Children.Add(bottom);
            contentHost.Margin = new Thickness(8, 8, 8, 0);
            panel.Children.Add(contentHost);
            base.Content = panel;
        }

        /// <summary>What the dialog shows above its buttons.</summary>
        public object DialogContent
        {
            get { return contentHost.Content; }
            set { contentHost.Content = value; }
        }

        /// <summary>What the dialog shows left of its buttons (FendeVel.Unity.DatabaseConnection's connection dialogs put their Test button there).</summary>
        public object InfoContent
        {
            get { return infoHost.Content; }
            set { infoHost.Content = value; }
        }

        public Visibility MinimizeVisibility
        {
            get { return minimizeVisibility; }
            set
            {
                minimizeVisibility = value;
                UpdateResizeMode();
            }
        }

        public Visibility MaximizeVisibility
        {
            get { return maximizeVisibility; }
            set
            {
                maximizeVisibility = value;
                UpdateResizeMode();
            }
        }

        /// <summary>Shows one button per command, kept in step with the list.</summary>
        public void SetButtons(System.Collections.Generic.IList<FendeVel.Framework.Commands.ButtonCommand> commands)
        {
            RebuildButtons(commands);
            var observable = commands as INotifyCollectionChanged;
            if (observable != null) observable.CollectionChanged += (s, e) => RebuildButtons(commands);
        }

        private void RebuildButtons(System.Collections.Generic.IList<FendeVel.Framework.Commands.ButtonCommand> commands)
        {
            buttonRow.Children.Clear();
            foreach (FendeVel.Framework.Commands.ButtonCommand command in commands)
            {
                buttonRow.Children.Add(CreateButton(command));
            }
        }

        /// <summary>A button bound to the command: its text, visibility, default and cancel come from the command.</summary>
        internal static Button CreateButton(FendeVel.Framework.Commands.ButtonCommand command)
        {
            var button = new Button { Command = command, MinWidth = 75, Margin = new Thickness(6, 0, 0, 0) };
            button.SetBinding(ContentControl.ContentProperty, new Binding("Text") { Source = command });
            button.SetBinding(UIElement.VisibilityProperty, new Binding("Visibility") { Source = command });
            button.SetBinding(Button.IsDefaultProperty, new Binding("IsDefault") { Source = command });
            button.SetBinding(Button.IsCancelProperty, new Binding("IsCancel") { Source = command });
            return button;
        }

        private void UpdateResizeMode()
        {
            if (maximizeVisibility == Visibility.Visible) ResizeMode = ResizeMode.CanResize;
            else if (minimizeVisibility == Visibility.Visible) ResizeMode = ResizeMode.CanMinimize;
            else ResizeMode = ResizeMode.NoResize;
        }
    }
}

/*
 * Lays out a wizard window as a dock panel: a header with a bold title and a wrapped description
 * at the top, a footer at the bottom with the step label and a right-aligned row of buttons, and
 * the page's view filling the rest. The presenter drives it through plain text and content
 * properties, and calls SetButtons to replace the whole button row whenever the set of commands
 * changes.
 */
using System.Windows;
using System.Windows.Controls;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Views.AbstractDialog;

namespace FendeVel.Framework.Views.AbstractWizard
{
    /// <summary>
    /// What a wizard window shows: the page's title and description, a step label, the page's view and the row of
    /// wizard buttons.
    /// </summary>
    public class WizardView : DockPanel
    {
        private readonly TextBlock title = new TextBlock { FontWeight = FontWeights.Bold, Margin = new Thickness(8, 8, 8, 0) };
        private readonly TextBlock description = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(16, 4, 8, 4) };
        private readonly TextBlock stepLabel = new TextBlock { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(8, 0, 0, 0) };
        private readonly ContentControl page = new ContentControl { Margin = new Thickness(8) };
        private readonly StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };

        public WizardView()
        {
            var header = new StackPanel();
            header.Children.Add(title);
            header.Children.Add(description);
            SetDock(header, Dock.Top);
            Children.Add(header);
            var footer = new DockPanel { Margin = new Thickness(8) };
            SetDock(buttons, Dock.Right);
            footer.Children.Add(buttons);
            // The step label is added after the docked button row, so as the footer's last child
            // it takes the space to the left of the buttons.
            footer.Children.Add(stepLabel);
            SetDock(footer, Dock.Bottom);
            Children.Add(footer);
            // The page is added last so that it fills whatever space the header and footer leave,
            // because a dock panel stretches its last child.
            Children.Add(page);
        }

        public string StepLabelText
        {
            get { return stepLabel.Text; }
            set { stepLabel.Text = value; }
        }

        public string PageTitle
        {
            get { return title.Text; }
            set { title.Text = value; }
        }

        public string PageDescription
        {
            get { return description.Text; }
            set { description.Text = value; }
        }

        public object PageContent
        {
            get { return page.Content; }
            set { page.Content = value; }
        }

        public void SetButtons(params ButtonCommand[] commands)
        {
            // Clearing first makes each call replace the row instead of adding to it; the buttons
            // appear left to right in argument order.
            buttons.Children.Clear();
            foreach (ButtonCommand command in commands)
            {
                buttons.Children.Add(DialogWindow.CreateButton(command));
            }
        }
    }
}

/*
 * Builds the find pane in code as one horizontal row: input box, Find Next and Close. Clicks and
 * keys only raise FindNext or ClosePane; the presenter decides what they do.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace FendeVel.Unity.Common.Views.FindPane2012
{
    /// <summary>
    /// The find pane: a text box, a Find Next button (Enter does the same) and a Close button.
    /// </summary>
    public class FindPaneView : UserControl, IFindPaneView
    {
        private readonly TextBox input = new TextBox { MinWidth = 160, Margin = new Thickness(2) };

        public FindPaneView()
        {
            var find = new Button { Content = "Find Next", Margin = new Thickness(2) };
            var close = new Button { Content = "Close", Margin = new Thickness(2) };
            find.Click += (s, e) => Raise(FindNext);
            close.Click += (s, e) => Raise(ClosePane);
            // Enter is Find Next and Escape is Close, so the pane works from the keyboard alone.
            input.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter) Raise(FindNext);
                else if (e.Key == Key.Escape) Raise(ClosePane);
            };
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            panel.Children.Add(input);
            panel.Children.Add(find);
            panel.Children.Add(close);
            Content = panel;
        }

        private void Raise(EventHandler handler)
        {
            // Events with no subscriber are skipped rather than invoked as null.
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public string SearchText { get { return input.Text; } }

        public event EventHandler FindNext;

        public event EventHandler ClosePane;

        public void FocusToInput()
        {
            // Selecting the old text lets the next typing replace it.
            input.Focus();
            input.SelectAll();
        }
    }
}

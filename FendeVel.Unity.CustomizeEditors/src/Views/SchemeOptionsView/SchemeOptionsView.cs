/*
 * Builds the scheme options form in code. Every control is bound by property name to the scheme
 * given as Model, so edits go straight into that scheme, with no copy and no separate save step in
 * this view. The apply choices come from the ApplyTypes enum itself.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.SchemeOptionsView
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using FendeVel.Unity.CustomizeEditors.Objects;

    /// <summary>A scheme's options: how it applies, case sensitivity, space trimming, sensitivity, chop table and match definition.</summary>
    public class SchemeOptionsView : UserControl, ISchemeOptionsView
    {
        public SchemeOptionsView()
        {
            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(new Label { Content = "_Apply to:" });
            // The items are the enum's own values, so the selected value can be stored in
            // ApplyType as it is.
            var apply = new ComboBox { ItemsSource = Enum.GetValues(typeof(ApplyTypes)) };
            apply.SetBinding(Selector.SelectedItemProperty, "ApplyType");
            panel.Children.Add(apply);
            panel.Children.Add(Bound(new CheckBox { Content = "_Case sensitive" }, ToggleButton.IsCheckedProperty, "IsCaseSensitive"));
            panel.Children.Add(Bound(new CheckBox { Content = "_Trim spaces" }, ToggleButton.IsCheckedProperty, "IsTrimSpace"));
            panel.Children.Add(new Label { Content = "_Sensitivity:" });
            // Sensitivity, chop table and match definition are plain text boxes; a text box sends
            // its text when it loses focus, and the binding converts it to the property's type.
            panel.Children.Add(Bound(new TextBox(), TextBox.TextProperty, "Sensitivity"));
            panel.Children.Add(new Label { Content = "C_hop table:" });
            panel.Children.Add(Bound(new TextBox(), TextBox.TextProperty, "ChopTableID"));
            panel.Children.Add(new Label { Content = "_Match definition:" });
            panel.Children.Add(Bound(new TextBox(), TextBox.TextProperty, "MatchDefinitionID"));
            Content = panel;
        }

        private static FrameworkElement Bound(FrameworkElement element, DependencyProperty property, string path)
        {
            // A binding with no mode uses each property's default, which is two-way for Text,
            // IsChecked and SelectedItem, so every control here writes back to the scheme.
            element.SetBinding(property, new Binding(path));
            return element;
        }

        public object Model
        {
            // Setting null removes the bindings' source, so the form shows nothing and writes
            // nothing.
            set { DataContext = value; }
        }
    }
}

/*
 * Builds the settings form in code and binds each field by property name to the model given as the
 * DataContext. Text edits reach the model only when a box loses focus. The locale list, its
 * selection and whether it can be changed all come from the model.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.QKBEntitySettingsView
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;

    /// <summary>The basic settings of a library file: a description of the view, then name, description, locale and file path.</summary>
    public class QKBEntitySettingsView : UserControl, IQKBEntitySettingsView
    {
        private readonly TextBlock viewDescription = new TextBlock { TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) };

        public QKBEntitySettingsView()
        {
            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(viewDescription);
            panel.Children.Add(new Label { Content = "_Name:" });
            panel.Children.Add(Bound(new TextBox(), TextBox.TextProperty, "Name"));
            panel.Children.Add(new Label { Content = "_Description:" });
            // AcceptsReturn allows line breaks in the description, and the text is sent to the
            // model as typed.
            panel.Children.Add(Bound(new TextBox { AcceptsReturn = true, MinHeight = 48 }, TextBox.TextProperty, "Description"));
            panel.Children.Add(new Label { Content = "_Locale:" });
            var locales = new ComboBox();
            // The choices come from the model's AvailableLocales, and the chosen one is written
            // back to Locale.
            locales.SetBinding(ItemsControl.ItemsSourceProperty, "AvailableLocales");
            locales.SetBinding(Selector.SelectedItemProperty, "Locale");
            // The model's IsLocaleEditable, set through the presenter, decides whether the list
            // can be used.
            locales.SetBinding(UIElement.IsEnabledProperty, "IsLocaleEditable");
            panel.Children.Add(locales);
            panel.Children.Add(new Label { Content = "File:" });
            panel.Children.Add(Bound(new TextBox { IsReadOnly = true }, TextBox.TextProperty, "FilePath"));
            Content = panel;
        }

        private static FrameworkElement Bound(FrameworkElement element, DependencyProperty property, string path)
        {
            // LostFocus sends an edit to the model once, when the user leaves the box, and not on
            // every keystroke.
            element.SetBinding(property, new Binding(path) { UpdateSourceTrigger = UpdateSourceTrigger.LostFocus });
            return element;
        }

        public object Model
        {
            set { DataContext = value; }
        }

        public string ViewDescription
        {
            // Sets the text at the top of the form, above the fields.
            set { viewDescription.Text = value; }
        }
    }
}

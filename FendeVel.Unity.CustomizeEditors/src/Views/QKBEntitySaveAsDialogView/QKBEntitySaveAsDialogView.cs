/*
 * Builds the Save As form in code and takes its values from whatever model is given as the
 * DataContext: an editable name and a locale the user can't change.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.QKBEntitySaveAsDialogView
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>The Save As dialog's content: the new name, and the locale shown read-only.</summary>
    public class QKBEntitySaveAsDialogView : UserControl, IQKBEntitySaveAsDialogView
    {
        public QKBEntitySaveAsDialogView()
        {
            var panel = new StackPanel { Margin = new Thickness(8) };
            panel.Children.Add(new Label { Content = "_Name:" });
            var name = new TextBox();
            // The name reaches the model on every keystroke, so the model sees the current text
            // without the box losing focus.
            name.SetBinding(TextBox.TextProperty, new Binding("Name") { UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            panel.Children.Add(name);
            panel.Children.Add(new Label { Content = "Locale:" });
            var locale = new TextBox { IsReadOnly = true };
            // OneWay, because the locale is only shown here and never written back.
            locale.SetBinding(TextBox.TextProperty, new Binding("LocaleISOName") { Mode = BindingMode.OneWay });
            panel.Children.Add(locale);
            Content = panel;
        }

        public object Model
        {
            set { DataContext = value; }
        }
    }
}

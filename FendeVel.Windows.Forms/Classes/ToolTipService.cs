using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Windows.Classes
{
    /// <summary>
    /// Rich tool tips: TitleText and BodyText set on a panel fill it with a bold title line and a body line.
    /// </summary>
    public static class ToolTipService
    {
        public static readonly DependencyProperty TitleTextProperty = DependencyProperty.RegisterAttached(
            "TitleText", typeof(string), typeof(ToolTipService), new PropertyMetadata(null, OnTextChanged));

        public static readonly DependencyProperty BodyTextProperty = DependencyProperty.RegisterAttached(
            "BodyText", typeof(string), typeof(ToolTipService), new PropertyMetadata(null, OnTextChanged));

        public static string GetTitleText(DependencyObject element) { return (string)element.GetValue(TitleTextProperty); }

        public static void SetTitleText(DependencyObject element, string value) { element.SetValue(TitleTextProperty, value); }

        public static string GetBodyText(DependencyObject element) { return (string)element.GetValue(BodyTextProperty); }

        public static void SetBodyText(DependencyObject element, string value) { element.SetValue(BodyTextProperty, value); }

        private static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a Panel is filled. On other elements the values are stored without effect.
            var panel = d as Panel;
            if (panel == null)
                return;
            // Adds TextBlocks until there are two children. Existing children are reused and must
            // be TextBlocks, or the casts below throw.
            while (panel.Children.Count < 2)
                panel.Children.Add(new TextBlock { TextWrapping = TextWrapping.Wrap, MaxWidth = 300 });
            var title = (TextBlock)panel.Children[0];
            var body = (TextBlock)panel.Children[1];
            // Both properties share this handler, so both lines are refreshed whenever either one
            // changes.
            title.FontWeight = FontWeights.Bold;
            title.Text = GetTitleText(panel);
            body.Text = GetBodyText(panel);
            // An empty body is collapsed so a title-only tip shows no blank line. The title is
            // never collapsed.
            body.Visibility = string.IsNullOrEmpty(body.Text) ? Visibility.Collapsed : Visibility.Visible;
        }
    }
}

/*
 * Stacks two content slots, basic settings above scheme options, inside a scroll viewer. Callers
 * fill each slot by assigning any object to the matching write-only property.
 */
namespace FendeVel.Unity.CustomizeEditors.Views.SchemeSettingsView
{
    using System.Windows.Controls;

    /// <summary>The scheme's settings tab: the basic settings above the scheme options.</summary>
    public class SchemeSettingsView : UserControl, ISchemeSettingsView
    {
        private readonly ContentControl basic = new ContentControl();
        private readonly ContentControl options = new ContentControl();

        public SchemeSettingsView()
        {
            var panel = new StackPanel();
            panel.Children.Add(basic);
            panel.Children.Add(options);
            // Wrapping the whole stack lets both parts scroll together when they are taller than
            // the tab.
            Content = new ScrollViewer { Content = panel };
        }

        public object BasicSettingsView
        {
            set { basic.Content = value; }
        }

        public object SchemeOptionsView
        {
            set { options.Content = value; }
        }
    }
}

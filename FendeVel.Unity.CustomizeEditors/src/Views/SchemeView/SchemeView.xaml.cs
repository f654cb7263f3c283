/*
 * A WPF user control with write-only properties: the presenter supplies each sub-view, and the
 * control places it into a named content region or data context defined in XAML.
 */
using FendeVel.Unity.CustomizeEditors.Views.NotesView;
using FendeVel.Unity.CustomizeEditors.Views.BayesianThresholds;
using FendeVel.Unity.CustomizeEditors.Views.ClusterView;
using System.Windows.Controls;

namespace FendeVel.Unity.CustomizeEditors.Views.SchemeView
{
    public partial class SchemeView : UserControl, ISchemeView
    {
        private const string DRAG_ITEMS = "ReportItems";

        public SchemeView()
        {
            InitializeComponent();
        }

        public object Model
        {
            // Sets the data context for the whole control.
            set { DataContext = value; }
        }

        public object StandardView
        {
            set { this.standardsRegion.Content = value; }
        }

        public object NotesViewPresenter
        {
            // The notes tab receives the presenter itself as its data context, not a view, so the
            // XAML binds to the presenter's members.
            set { this.notesTab.DataContext = value; }
        }

        public object UsageView {
            set { this.usageRegion.Content = value; }
        }

        public object SettingsView
        {
            set { this.settingsRegion.Content = value; }
        }
    }
}

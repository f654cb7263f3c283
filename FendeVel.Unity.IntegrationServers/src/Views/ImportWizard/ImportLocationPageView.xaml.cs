/*
 * Hosts the location page's XAML. Setting Model makes the given presenter the DataContext that the
 * view's bindings resolve against.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.IntegrationServers.Views.ImportWizard
{
    /// <summary>
    /// Interaction logic for ImportLocationPageView.xaml
    /// </summary>
    public partial class ImportLocationPageView : UserControl
    {
        public ImportLocationPageView()
        {
            InitializeComponent();
        }

        public object Model
        {
            set { DataContext = value; }
        }       
    }
}

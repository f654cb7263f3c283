/*
 * Hosts the item selection page's XAML. Setting Model makes the presenter the DataContext its
 * bindings use.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.IntegrationServers.Views.ImportWizard
{
    /// <summary>
    /// Interaction logic for ImportTreePageView.xaml
    /// </summary>
    public partial class ImportTreePageView : UserControl
    {
        public ImportTreePageView()
        {
            InitializeComponent();
        }

        public object Model
        {
            set { DataContext = value; }
        }       
    }
}

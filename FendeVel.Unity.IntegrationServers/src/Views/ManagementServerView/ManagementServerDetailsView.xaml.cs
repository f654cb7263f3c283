/*
 * Code-behind for the management server details view. Model is the control's DataContext, which
 * the details presenter sets to itself so the markup binds to its properties.
 */
using System.Windows.Controls;

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView
{
    /// <summary>
    /// Interaction logic for ManagementServerDetailsView.xaml
    /// </summary>
    public partial class ManagementServerDetailsView : UserControl, IManagementServerDetailsView
    {
        public ManagementServerDetailsView()
        {
            InitializeComponent();

        }

        #region IManagementServerDetailsView Members

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        #endregion
    }
}

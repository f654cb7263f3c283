/*
 * Code-behind for the last-run portlet. Model maps to DataContext, so the run history the
 * presenter assigns becomes the binding source for the XAML.
 */
using System.Windows.Controls;


namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityLastRunPortletView
{
    /// <summary>
    /// Interaction logic for DMSEntityLastRunPortletView.xaml
    /// </summary>
    public partial class DMSEntityLastRunPortletView : UserControl, IDMSEntityLastRunPortletView
    {
        public DMSEntityLastRunPortletView()
        {
            InitializeComponent();
        }

        public object Model { get { return DataContext; } set { DataContext = value; } }
    }
}

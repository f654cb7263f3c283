/*
 * Code-behind for the identification portlet. Its Model property reads and writes the control's
 * DataContext, so whatever the presenter assigns becomes the binding source for the XAML.
 */
using System.Windows.Controls;


namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityInformationPortletView
{
    /// <summary>
    /// Interaction logic for DMSEntityIndentificationPortletView.xaml
    /// </summary>
    public partial class DMSEntityIndentificationPortletView : UserControl, IDMSEntityIdentificationPortletView
    {
        public DMSEntityIndentificationPortletView()
        {
            InitializeComponent();
        }
        public object Model { get { return DataContext; } set { DataContext = value; } }
    }
}

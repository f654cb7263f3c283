/*
 * Code-behind for the identification portlet. Model reads and writes the control's DataContext, so
 * whatever the presenter assigns becomes the source for the markup's bindings.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView
{
    /// <summary>
    /// Interaction logic for DMSIdentificationPortletView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance"), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class DMSIdentificationPortletView : UserControl
    {
        public DMSIdentificationPortletView()
        {
            InitializeComponent();
        }

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}

/*
 * Code-behind for the details portlet. Model is simply the control's DataContext, so the server
 * entity the presenter assigns becomes the binding source, and a button click is forwarded as the
 * AdditionalInfoSelected event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView
{
    /// <summary>
    /// Interaction logic for DMSDetailsPortletView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance"), SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public partial class DMSDetailsPortletView : UserControl
    {
        public DMSDetailsPortletView()
        {
            InitializeComponent();
        }

        public object Model
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        public event EventHandler AdditionalInfoSelected;
        void AdditionalInfoBtn_Click(object sender, RoutedEventArgs e)
        {
            // With no subscribers the click does nothing; the sender is always this view and the
            // args are always empty.
            if (AdditionalInfoSelected != null)
                AdditionalInfoSelected(this, EventArgs.Empty);
        }
    }
}

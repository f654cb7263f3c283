using System.Windows.Controls;

namespace FendeVel.Unity.IntegrationServers.Views.DMSServiceStatusPortletView
{
	/// <summary>
	/// Shows the loaded and running counts of a data service.
	/// </summary>
	public partial class DMSServiceStatusPortletView : UserControl, IDMSServiceStatusPortletView
	{
		public DMSServiceStatusPortletView()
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

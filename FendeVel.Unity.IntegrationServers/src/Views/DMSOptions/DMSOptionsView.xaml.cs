/*
 * View of the server options page, with its labels taken from resources and its bindings resolved
 * against the presenter.
 */
using System.Windows.Controls;

using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Views.DMSOptions
{
	/// <summary>
	/// Options page of the data management servers; bound to the options presenter.
	/// </summary>
	public partial class DMSOptionsView : UserControl, IDMSOptionsView
	{
		public DMSOptionsView()
		{
			// Must run first, because it creates the named controls whose labels are set below.
			InitializeComponent();
			autoRefresh.Content = Properties.Resources.GlobalOptionsIsAutoRefresh;
			operationTimeout.Content = Properties.Resources.GlobalOptionsIsOperationTimeout;
			rtTimeout.Content = Properties.Resources.GlobalOptionsIsRTTimeout;
			useLicense.Content = Properties.Resources.GlobalOptionsUseGARRETRA;
		}

		/// <summary>
		/// Model is the DataContext, so the presenter's constructor connects the bindings by
		/// setting it.
		/// </summary>
		public object Model
		{
			get { return DataContext; }
			set { DataContext = value; }
		}
	}
}

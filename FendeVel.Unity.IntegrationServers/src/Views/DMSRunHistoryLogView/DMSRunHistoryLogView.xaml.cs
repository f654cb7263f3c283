using System.Windows.Controls;

namespace FendeVel.Unity.IntegrationServers.Views.DMSRunHistoryLogView
{
	/// <summary>
	/// Read-only view of a job run's log.
	/// </summary>
	public partial class DMSRunHistoryLogView : UserControl, IDMSRunHistoryLogView
	{
		public DMSRunHistoryLogView()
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

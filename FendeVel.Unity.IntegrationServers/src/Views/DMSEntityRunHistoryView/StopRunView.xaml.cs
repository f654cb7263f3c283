/*
 * Radio-button view for choosing how to stop a run. The getter checks Terminate, then Continue,
 * and falls back to Retry, so the default Stop button (rbnStop) yields Retry.
 */
using System.Windows.Controls;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityRunHistoryView
{
	/// <summary>
	/// Interaction logic for StopRunView.xaml
	/// </summary>
	public partial class StopRunView : UserControl, IStopRunView
	{
		#region Constructors
		public StopRunView()
		{
			this.InitializeComponent();

			rbnStop.IsChecked = true;
		}
		#endregion

		#region IStopRunView Members

		public StopRunAction StopRunChoice
		{
			get
			{
				return (rbnTerminate.IsChecked == true) ? StopRunAction.Terminate
					: (rbnContinue.IsChecked == true) ? StopRunAction.Continue
					: StopRunAction.Retry;
			}
		}
		#endregion
	}
}

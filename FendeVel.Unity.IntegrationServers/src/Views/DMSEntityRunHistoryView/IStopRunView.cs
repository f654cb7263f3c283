/*
 * View contract that reports the StopRunAction chosen in the stop-run dialog.
 */
namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityRunHistoryView
{
	public interface IStopRunView
    {
        StopRunAction StopRunChoice { get; }
	}
}

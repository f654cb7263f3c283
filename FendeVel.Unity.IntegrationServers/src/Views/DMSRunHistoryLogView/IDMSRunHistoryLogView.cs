/*
 * View contract for a DMS run history log whose only member is an untyped Model.
 */
namespace FendeVel.Unity.IntegrationServers.Views.DMSRunHistoryLogView
{
	public interface IDMSRunHistoryLogView
	{
		#region Properties
		object Model { get; set; }
		#endregion
	}
}

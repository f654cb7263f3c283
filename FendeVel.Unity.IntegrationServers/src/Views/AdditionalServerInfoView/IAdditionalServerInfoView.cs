/*
 * View contract for additional server information whose only member is an untyped Model.
 */
namespace FendeVel.Unity.IntegrationServers.Views.AdditionalServerInfoView
{
	public interface IAdditionalServerInfoView
	{
		#region Properties
		object Model { get; set; }
		#endregion
	}
}

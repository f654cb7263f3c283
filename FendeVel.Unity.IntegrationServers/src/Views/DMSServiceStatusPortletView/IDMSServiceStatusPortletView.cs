/*
 * View contract for the DMS service status portlet whose only member is an untyped Model.
 */
namespace FendeVel.Unity.IntegrationServers.Views.DMSServiceStatusPortletView
{
	public interface IDMSServiceStatusPortletView
	{
		#region Properties
		object Model { get; set; }
		#endregion
	}
}

/*
 * View contract for the DMS entity last-run portlet whose only member is an untyped Model.
 */
namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityLastRunPortletView
{
	public interface IDMSEntityLastRunPortletView
	{
		#region Properties
		object Model { get; set; }
		#endregion
	}
}

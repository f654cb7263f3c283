/*
 * Filters to both kinds, users only or groups only; UsersAndGroups is 0.
 */
#region Using Directives


#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ServerSecurityView
{
	public enum ParticipantFilter
	{
		UsersAndGroups,
		Users,
		Groups
	}
}

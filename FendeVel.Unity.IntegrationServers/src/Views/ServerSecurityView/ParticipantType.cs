/*
 * Two participant kinds: User is 0 and Group is 1.
 */
#region Using Directives


#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ServerSecurityView
{
	public enum ParticipantType
	{
		User,
		Group
	}
}

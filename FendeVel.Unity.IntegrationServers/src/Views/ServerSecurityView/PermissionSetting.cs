/*
 * Four permission states; Inherit is 0, so it is the default value.
 */
#region Using Directives


#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ServerSecurityView
{
	public enum PermissionSetting
	{
		Inherit,
		Grant,
		Deny,
		Indeterminate
	}
}

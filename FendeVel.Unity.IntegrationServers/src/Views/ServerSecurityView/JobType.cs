/*
 * Four job kinds, whose implicit values run from 0 for Batch to 3 for Profile.
 */
#region Using Directives


#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ServerSecurityView
{
	public enum JobType
	{
		Batch,
		DataService,
		ProcessService,
		Profile
	}
}

/*
 * Contract for a details view that exposes only a settable, untyped Model.
 */
#region Using Directives


#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView
{
	public interface IManagementServerDetailsView
	{
		object Model
		{
			get;
			set;
		}
	}
}

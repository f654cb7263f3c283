/*
 * View contract that exposes a settable Title string and an untyped Model.
 */
#region Using Directives


#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ServerInformationView
{
	public interface IServerInformationView
	{
		string Title
		{
			get;
			set;
		}
		object Model
		{
			get;
			set;
		}
	}
}

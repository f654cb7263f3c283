/*
 * Contract for a transport view that exposes only a settable, untyped Model.
 */
#region Using Directives


#endregion

namespace FendeVel.Unity.IntegrationServers.Views.TransportView
{
	public interface ITransportView
	{
		object Model
		{
			get;
			set;
		}
	}
}

/*
 * Contract for an inputs-and-outputs variables view that holds only an untyped Model.
 */
#region Using Directives


#endregion

namespace FendeVel.Unity.IntegrationServers.Views.VariablesInputsOutputsView
{
	public interface IVariablesInputsOutputsView
	{
		object Model
		{
			get;
			set;
		}
	}
}

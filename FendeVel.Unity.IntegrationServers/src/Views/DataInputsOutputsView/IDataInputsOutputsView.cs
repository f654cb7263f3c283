/*
 * View contract for data inputs and outputs whose only member is an untyped Model.
 */
namespace FendeVel.Unity.IntegrationServers.Views.DataInputsOutputsView
{
	public interface IDataInputsOutputsView
	{
		#region Properties

		object Model { get; set; }

		#endregion Properties
	}
}

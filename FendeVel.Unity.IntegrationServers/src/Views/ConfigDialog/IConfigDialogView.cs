/*
 * View contract for the configuration dialog whose only member is an untyped Model.
 */
namespace FendeVel.Unity.IntegrationServers.Views.ConfigDialog
{
	public interface IConfigDialogView
	{
		#region Properties
		object Model { get; set; }
		#endregion
	}
}

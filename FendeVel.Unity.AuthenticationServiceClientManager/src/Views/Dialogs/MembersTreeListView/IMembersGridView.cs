/*
 * View contract that exposes a single settable model typed as object.
 */
namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MembersTreeListView
{
	public interface IMembersGridView
	{
		object Model { get; set; }
	}
}

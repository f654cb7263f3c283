/*
 * View contract whose only member is a settable model typed as object.
 */
namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MembersTreeListView
{
	public interface IMembersTreeView
	{
		object Model { get; set; }
	}
}

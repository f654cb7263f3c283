/*
 * View contract that holds a single untyped model object for the dialog.
 */
namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.GroupMembershipDialog
{
	public interface IGroupMembershipDialogView
	{
		object Model { get; set; }
	}
}

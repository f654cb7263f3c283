/*
 * View contract that holds one settable model object for the dialog.
 */
namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.UserMembershipDialog
{
	public interface IUserMembershipDialogView
	{
		object Model { get; set; }
	}
}

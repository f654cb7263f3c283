/*
 * View contract whose only member is a settable model of type object.
 */
namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.FindOptionsDialog
{
	public interface IFindOptionsView
	{
		object Model { get; set; }
	}
}

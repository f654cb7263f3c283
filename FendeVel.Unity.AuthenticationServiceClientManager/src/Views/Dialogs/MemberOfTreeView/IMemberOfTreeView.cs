/*
 * View contract whose only member is an untyped model that can be read and set.
 */
namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MemberOfTreeView
{
	public interface IMemberOfTreeView
	{
		object Model { get; set; }
	}
}

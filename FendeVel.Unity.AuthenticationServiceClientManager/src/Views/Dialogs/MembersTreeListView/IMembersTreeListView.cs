/*
 * View contract with an untyped model and a method that receives a main view object.
 */
namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MembersTreeListView
{
	public interface IMembersTreeListView
	{
		object Model { get; set; }

		void SetMainView(object view);
	}
}

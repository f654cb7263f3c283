/*
 * Presenter contract that holds an auth entity and exposes its view and header as plain objects.
 */
using FendeVel.Unity.Common.Objects.AuthServer;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MembersTreeListView
{
	public interface IMembersTreeListPresenter
	{
		IAuthServerEntity Entity { get; set; }

		object View { get; }

		object Header { get; }
	}
}

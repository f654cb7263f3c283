/*
 * Presenter contract that pairs an assignable auth entity with a view object and a header object.
 */
using FendeVel.Unity.Common.Objects.AuthServer;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.MemberOfTreeView
{
	public interface IMemberOfTreePresenter
	{
		IAuthServerEntity Entity { get; set; }

		object View { get; }

		object Header { get; }
	}
}

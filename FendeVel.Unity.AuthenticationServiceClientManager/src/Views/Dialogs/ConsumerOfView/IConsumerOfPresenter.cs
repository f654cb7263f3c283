/*
 * Presenter contract that exposes a view and a header built around an assignable auth entity.
 */
using FendeVel.Unity.Common.Objects.AuthServer;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.Dialogs.ConsumerOfView
{
	public interface IConsumerOfPresenter
	{
		IAuthServerEntity Entity { get; set; }

		object View { get; }

		object Header { get; }
	}
}

using FendeVel.Unity.AuthenticationServiceClientManager.Services;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.FindToolBar
{
	/// <summary>
	/// Controls the view's command targets, etc.
	/// </summary>
	public interface IFindToolBarPresenter
	{
		object View { get; }

		IFindService FindService { get; }

		/// <summary>
		/// Attaches the find key bindings to the given view.
		/// </summary>
		void AddInputBindings(object view);
	}
}

using System;

namespace FendeVel.Unity.AuthenticationServiceClientManager.Views.FindToolBar
{
	/// <summary>
	/// GUI representation of the find toolbar.
	/// </summary>
	public interface IFindToolBarView
	{
		object Model { get; set; }

		/// <summary>
		/// Raised when the user confirms, for example by pressing Enter in the find box.
		/// </summary>
		event EventHandler DefaultAction;
	}
}

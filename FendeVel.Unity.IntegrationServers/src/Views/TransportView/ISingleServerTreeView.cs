/*
 * Contract for a tree view: a selection provider with a settable Model and a FocusContents call
 * that returns a bool.
 */
#region Using Directives

using FendeVel.Unity.Common;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.TransportView
{
	public interface ISingleServerTreeView : ISelectionProvider
	{
		object Model
		{
			get;
			set;
		}

		bool FocusContents();
	}
}

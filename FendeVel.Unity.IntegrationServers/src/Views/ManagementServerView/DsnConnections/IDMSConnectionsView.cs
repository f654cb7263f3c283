/*
 * Contract for a connections view, which is also a WPF IInputElement. It has a write-only Model
 * and Commands, a ViewLoaded event and a RepopulateConnectionItems call.
 */
#region Using Directives

using System;

using FendeVel.Unity.Common;
using System.Windows;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView.DsnConnections
{
	public interface IDMSConnectionsView : ISelectionProvider, IInputElement
	{
		IDMSConnectionsPresenter Model
		{
			set;
		}
		object Commands
		{
			set;
		}

		void RepopulateConnectionItems();
		
		event EventHandler ViewLoaded;
	}
}

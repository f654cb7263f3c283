/*
 * View contract for a DMS entity's run history that also acts as a selection provider, raising
 * loaded, unloaded and default-action events and exposing Commands and Model.
 */
using System;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityRunHistoryView
{
	public interface IDMSEntityRunHistoryView : FendeVel.Unity.Common.ISelectionProvider
	{
		#region Events
		event EventHandler ViewUnloaded;
		event EventHandler ViewLoaded;
		event Common.DefaultActionEventHandler DefaultAction;
		#endregion

		#region Properties
		object Commands { get; set; }
		object Model { get; set; }
		#endregion
	}
}

/*
 * View contract for a list of DMS entities that also acts as a selection provider. It raises
 * loaded, unloaded and default-action events, and it exposes the commands object, the item Model,
 * a loaded-count toggle, a data context and a run-enabled flag.
 */
using System;
using System.Collections.Generic;

using FendeVel.Unity.Common;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityListView
{
	public interface IDMSEntityListView : ISelectionProvider
	{
		#region Events
		event EventHandler ViewLoaded;
		event EventHandler ViewUnloaded;
		event DefaultActionEventHandler DefaultAction;
		#endregion

		#region Properties
		object Commands { get; set; }
		bool ShowLoadedCount { get; set; }
		object ViewDataContext { get; set; }
		System.Collections.IEnumerable Model { get; set; }
		bool IsRunEnabled { get; set; }
		#endregion
	}
}

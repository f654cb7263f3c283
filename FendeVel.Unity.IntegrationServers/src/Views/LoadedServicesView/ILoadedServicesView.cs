/*
 * Contract for a loaded-services view. It extends ISelectionProvider with a settable Model
 * enumerable and Commands object, load and unload events, and a default-action event.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using FendeVel.Unity.Common;
using System.Windows.Controls;
using System.Collections;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.LoadedServicesView
{
	public interface ILoadedServicesView : ISelectionProvider
	{
		object Commands
		{
			get;
			set;
		}

		event EventHandler ViewUnloaded;
		event EventHandler ViewLoaded;

		IEnumerable Model
		{
			get;
			set;
		}
		event DefaultActionEventHandler DefaultAction;
	}
}

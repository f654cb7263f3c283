/*
 * Contract for a security view with a settable Model and a ViewLoaded event. For both participants
 * and permissions it pairs a list of selected items with a selection-changed event.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using FendeVel.Unity.Common;

using System.Collections;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ServerSecurityView
{
	public interface IServerSecurityView
	{
		object Model
		{
			get;
			set;
		}

		event EventHandler ViewLoaded;

		IList SelectedParticipants
		{
			get;
		}
		event EventHandler<SelectionEventArgs> ParticpantSelectionChanged;

		IList SelectedPermissions
		{
			get;
		}
		event EventHandler<SelectionEventArgs> PermissionsSelectionChanged;
	}
}

/*
 * Contract for a connections presenter. It holds a settable sequence of IDMSEntity items and a
 * read-only Header, and it supports change notification and disposal.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Miscellaneous;
using System.ComponentModel;

#endregion

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView.DsnConnections
{
	public interface IDMSConnectionsPresenter : IViewPresenter, IHeader, INotifyPropertyChanged, IDisposable
	{
		IEnumerable<IDMSEntity> ConnectionsItems
		{
			get;
			set;
		}
		object Header
		{
			get;
		}
	}
}

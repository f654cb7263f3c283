/*
 * Presenter contract for a DMS entity's last-run portlet: it combines the entity-summary and
 * portlet presenter roles with change notification and disposal, and adds an explicit Refresh.
 */
using System;
using System.ComponentModel;

using FendeVel.Unity.Common.Views.PortletsContainerView;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityLastRunPortletView
{
	public interface IDMSEntityLastRunPortletPresenter : Common.Views.IEntitySummaryPortletPresenter, IPortletPresenter, INotifyPropertyChanged, IDisposable
	{
		#region Methods
		void Refresh();
		#endregion
	}
}

using System;
using System.ComponentModel;

using FendeVel.Unity.Common.Views.PortletsContainerView;

namespace FendeVel.Unity.IntegrationServers.Views.DMSServiceStatusPortletView
{
	/// <summary>
	/// Portlet with how many instances of a data service are loaded and how many are running.
	/// </summary>
	public interface IDMSServiceStatusPortletPresenter : Common.Views.IEntitySummaryPortletPresenter, IPortletPresenter, INotifyPropertyChanged, IDisposable
	{
		int LoadedServicesCount { get; }
		int RunningServicesCount { get; }
		void Refresh();
	}
}

/*
 * Counts the data services loaded for a server entity and how many of them report the running
 * status, and exposes both counts and their labels to a portlet view bound to this object. The
 * constructor wires the view and runs Refresh once, so the counts are set before the portlet is
 * first shown. Each later Refresh call queries the server again and raises PropertyChanged for
 * both counts.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views.PortletsContainerView;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Views.DMSServiceStatusPortletView
{
	/// <summary>
	/// Counts the loaded instances of a data service, and those of them that are running.
	/// </summary>
	public class DMSServiceStatusPortletPresenter : IDMSServiceStatusPortletPresenter
	{
		private IManagementServersService _serverSvc;
		private IDMSEntity _dmsEntity;

		public DMSServiceStatusPortletPresenter(IEntity entity, IManagementServersService serverSvc, IDMSServiceStatusPortletView view)
		{
			_serverSvc = serverSvc;
			// The entity is cast with as, so an entity that is not an IDMSEntity leaves this null,
			// and null is what GetLoadedServices then receives.
			_dmsEntity = entity as IDMSEntity;
			View = view;
			Header = Resources.DMSServiceStatusTitle;
			view.Model = this;
			Refresh();
		}

		public int LoadedServicesCount { get; private set; }

		public int RunningServicesCount { get; private set; }

		public string LoadedServicesCountLabel
		{
			get { return Resources.DMSServiceStatusPortletViewLoadedServicesCountLabel; }
		}

		public string RunningServicesCountLabel
		{
			get { return Resources.DMSServiceStatusPortletViewCurrentlyRunningServicesCountLabel; }
		}

		public void Refresh()
		{
			// A null result is treated as an empty list, which gives 0 loaded and 0 running.
			IList<IDMSDataServiceInfo> services = (_serverSvc.GetLoadedServices(_dmsEntity, true) ?? new List<IDMSDataServiceInfo>()).ToList();
			LoadedServicesCount = services.Count;
			// Status is compared to the resource text exactly, so five loaded services of which
			// two match give counts of 5 and 2.
			RunningServicesCount = services.Count(s => s.Status == Resources.DMSDataServiceRunningStatus);
			FirePropertyChanged("LoadedServicesCount");
			FirePropertyChanged("RunningServicesCount");
		}

		public PortletsContainerSide Side
		{
			get { return PortletsContainerSide.Right; }
		}

		public object Header { get; private set; }

		public object View { get; private set; }

		public event PropertyChangedEventHandler PropertyChanged;

		private void FirePropertyChanged(string name)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
		}

		public void Dispose()
		{
		}
	}
}

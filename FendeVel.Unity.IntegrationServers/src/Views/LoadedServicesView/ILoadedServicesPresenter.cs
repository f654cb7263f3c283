using System;
using System.Collections.ObjectModel;

using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.IntegrationServers.Views.LoadedServicesView
{
	/// <summary>
	/// Details tab listing the data services loaded on a server, with unload and kill.
	/// </summary>
	public interface ILoadedServicesPresenter : IEntityDetailsTabPresenter, IDisposable
	{
		ObservableCollection<IDMSDataServiceInfo> LoadedServices { get; }
		VisualCommand UnloadServiceCmd { get; }
		VisualCommand UnloadServiceKillCmd { get; }
		void Refresh();
	}
}

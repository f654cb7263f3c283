using System;
using System.ComponentModel;

using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityListView
{
	/// <summary>
	/// Details tab listing the jobs and services of a server folder, with the commands on them.
	/// </summary>
	public interface IDMSEntityListPresenter : IEntityDetailsTabPresenter, INotifyPropertyChanged, IDisposable
	{
		VisualCommand FindInLeftPaneCmd { get; }
		VisualCommand RunCmd { get; }
		VisualCommand TestServiceCmd { get; }
		VisualCommand CreateJobWSDLCmd { get; }
		VisualCommand CopyWSDLToCmd { get; }
		VisualCommand DeleteCmd { get; }
		VisualCommand ExportToRepositoryCmd { get; }
		VisualCommand ImportFromRepositoryCmd { get; }
		VisualCommand PermissionsCmd { get; }
	}
}

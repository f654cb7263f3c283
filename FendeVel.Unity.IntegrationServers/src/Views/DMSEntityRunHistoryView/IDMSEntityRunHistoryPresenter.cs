using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityRunHistoryView
{
	/// <summary>
	/// Details tab showing the run history of a job, folder or server, with stop, log, status and
	/// delete commands.
	/// </summary>
	public interface IDMSEntityRunHistoryPresenter : IEntityDetailsTabPresenter, INotifyPropertyChanged, IDisposable
	{
		ObservableCollection<IDMSRunHistory> RunHistory { get; set; }
		void Refresh();
		VisualCommand ViewLogCmd { get; }
		VisualCommand DeleteCmd { get; }
		VisualCommand StopCmd { get; }
		VisualCommand ViewStatusCmd { get; }
	}
}

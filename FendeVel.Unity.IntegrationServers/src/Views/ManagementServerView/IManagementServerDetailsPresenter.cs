using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Media;

using FendeVel.Unity.Common.Commands;

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView
{
	/// <summary>
	/// Details of one management server: connection state, details text and its tabs.
	/// </summary>
	public interface IManagementServerDetailsPresenter : INotifyPropertyChanged, IDisposable
	{
		VisualCommand DetailsCmd { get; }
		VisualCommand RetryLoginCmd { get; }
		object DetailsPanel { get; }
		ObservableCollection<object> DetailsTabs { get; }
		bool DetailsTabsVisible { get; set; }
		object View { get; }
		string ShortName { get; }
		string LongName { get; }
		ImageSource SmallIcon { get; }
		ImageSource LargeIcon { get; }
	}
}

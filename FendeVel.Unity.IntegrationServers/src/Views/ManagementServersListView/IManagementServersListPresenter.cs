/*
 * The members a management servers list presenter offers: three commands, the server count and
 * status text, flags that choose whether the list or the connect prompt is visible, a write-only
 * activity flag, and the names and icons used to host it.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;

using FendeVel.Unity.Common.Commands;

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServersListView
{
	/// <summary>
	/// The list of configured management servers, gated on the metadata server and sign-in.
	/// </summary>
	public interface IManagementServersListPresenter : INotifyPropertyChanged, IDisposable
	{
		VisualCommand FindInLeftPaneCmd { get; }
		VisualCommand UnloadProcessesCmd { get; }
		VisualCommand ExpandAllCmd { get; }
		int ServerCount { get; set; }
		string ServerListStatus { get; set; }
		bool IsServersListVisible { get; set; }
		bool IsConnectVisible { get; set; }
		bool IsActive { set; }
		object View { get; }
		string ShortName { get; }
		string LongName { get; }
		ImageSource SmallIcon { get; }
		ImageSource LargeIcon { get; }
	}
}

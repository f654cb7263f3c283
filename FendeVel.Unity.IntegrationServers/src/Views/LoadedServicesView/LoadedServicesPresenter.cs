/*
 * Keeps a list of the data services loaded for a server entity, tracks which of them the user has
 * selected in the view, and unloads that selection either normally or with kill. The view's
 * ViewLoaded event triggers Refresh, which refills the observable collection the view is bound to.
 * SelectionChanged copies the selected items into _selected, and UpdateCommands enables both
 * commands only while that list is not empty. After each unload attempt the list is refreshed, so
 * the grid shows the server's state whether or not the call succeeded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Views.LoadedServicesView
{
	/// <summary>
	/// Lists the data services loaded on the server for a folder or service, and unloads the
	/// selected ones (waiting for running requests, or killing them).
	/// </summary>
	public class LoadedServicesPresenter : ILoadedServicesPresenter, INotifyPropertyChanged
	{
		private ILoadedServicesView _view;
		private IManagementServersService _dmsSvc;
		private IMessageBoxService _msgSvc;
		private IDMSEntity _dmsEntity;
		/// <summary>
		/// Starts empty so that both commands stay disabled until the view reports a selection.
		/// </summary>
		private IList<IDMSDataServiceInfo> _selected = new List<IDMSDataServiceInfo>();

		public LoadedServicesPresenter(ILoadedServicesView view, IManagementServersService dmsSvc, IIconService iconSvc, IMessageBoxService msgSvc, IEntity entity)
		{
			_view = view;
			_dmsSvc = dmsSvc;
			_msgSvc = msgSvc;
			_dmsEntity = entity as IDMSEntity;
			LoadedServices = new ObservableCollection<IDMSDataServiceInfo>();

			UnloadServiceCmd = new VisualCommand(ExecuteUnload, Resources.CommandsUnloadService, iconSvc.GetActionIcon("Unload16.png"), Resources.CommandsUnloadServiceTooltip);
			UnloadServiceKillCmd = new VisualCommand(ExecuteUnloadKill, Resources.CommandsUnloadServiceKill, iconSvc.GetActionIcon("Stop16.png"), Resources.CommandsUnloadServiceKillTooltip);

			view.Model = LoadedServices;
			view.Commands = this;
			view.SelectionChanged += HandleSelectionChanged;
			// The server is not queried in the constructor; it is queried whenever the view raises
			// ViewLoaded.
			view.ViewLoaded += (s, e) => Refresh();

			View = view;
			Header = Resources.LoadedServicesViewHeader;
			UpdateCommands();
		}

		public ObservableCollection<IDMSDataServiceInfo> LoadedServices { get; private set; }
		public VisualCommand UnloadServiceCmd { get; private set; }
		public VisualCommand UnloadServiceKillCmd { get; private set; }
		public object View { get; private set; }
		public object Header { get; private set; }

		public bool IsActive
		{
			set { UpdateCommands(); }
		}

		public void Refresh()
		{
			LoadedServices.Clear();
			// With no DMS entity the list is left empty and the server is not asked.
			if (_dmsEntity == null)
				return;
			IEnumerable<IDMSDataServiceInfo> services = _dmsSvc.GetLoadedServices(_dmsEntity, true);
			if (services != null)
			{
				foreach (IDMSDataServiceInfo info in services)
					LoadedServices.Add(info);
			}
			UpdateCommands();
		}

		private void ExecuteUnload()
		{
			Unload(false);
		}

		private void ExecuteUnloadKill()
		{
			Unload(true);
		}

		private void Unload(bool kill)
		{
			// Passes a copy of the current selection. Kill chooses UnloadDataServiceKill, and
			// otherwise UnloadDataService is called.
			IList<IDMSDataServiceInfo> services = _selected.ToList();
			bool ok = kill ? _dmsSvc.UnloadDataServiceKill(_dmsEntity, services) : _dmsSvc.UnloadDataService(_dmsEntity, services);
			if (!ok)
			{
				_msgSvc.Show(Resources.LoadedServicesPresenterUnloadErrorMessage, Resources.LoadedServicesPresenterUnloadErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			Refresh();
		}

		private void HandleSelectionChanged(object sender, SelectionEventArgs e)
		{
			// A null selection becomes an empty list, and items that are not IDMSDataServiceInfo
			// are dropped. For example, two selected rows of which one is of another type leave a
			// count of 1.
			_selected = e.SelectedItems == null ? new List<IDMSDataServiceInfo>() : e.SelectedItems.OfType<IDMSDataServiceInfo>().ToList();
			UpdateCommands();
		}

		private void UpdateCommands()
		{
			UnloadServiceCmd.IsEnabled = _selected.Count > 0;
			UnloadServiceKillCmd.IsEnabled = _selected.Count > 0;
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public void Dispose()
		{
			// Detaches the selection handler, so the view no longer updates _selected.
			_view.SelectionChanged -= HandleSelectionChanged;
		}
	}
}

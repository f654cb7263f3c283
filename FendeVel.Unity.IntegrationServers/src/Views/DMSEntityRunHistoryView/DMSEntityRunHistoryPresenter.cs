/*
 * Shows the run history of one management-server entity in a grid and drives the Delete, View Log,
 * Stop and View Status commands for the selected runs. The constructor wires the view, subscribes
 * to run start and stop events, and registers the commands with the shared command set. Refresh is
 * the single point that syncs the RunHistory collection with the service; it runs on first load,
 * on every run event and after a delete. Selection arrives from the view through
 * HandleSelectionChanged and is stored in _SelectedEntities. UpdateCommands then recomputes which
 * commands are enabled. Dispose undoes the subscriptions and registrations made in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Services.Job;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.IntegrationServers.Events;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Views.DMSRunHistoryLogView;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using VisualCommand = FendeVel.Unity.Common.Commands.VisualCommand;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityRunHistoryView
{
	public class DMSEntityRunHistoryPresenter : IDMSEntityRunHistoryPresenter
	{
		#region Declarations

		private IUnityContainer _container;
		private ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

		private IManagementServersService _dmsSvc;
		private ICommands _commands;
		private IDMSEntity _dmsEntity;
		private IEventAggregator _aggregator;
		private IIconService _iconSvc;
		private IMessageBoxService _msgSvc;

		private IDMSEntityRunHistoryView _view;
		private ObservableCollection<IDMSRunHistory> _dmsHistory;

		/// <summary>
		/// Makes only the first ViewLoaded call Refresh; later reloads keep the current list, which
		/// run events keep current.
		/// </summary>
		private bool _initLoad = true;
		/// <summary>
		/// Set from the view's selection events; read through SelectedEntities, which replaces null
		/// with an empty list.
		/// </summary>
		private IList<IDMSRunHistory> _SelectedEntities;

		#endregion

		#region Constructors

		public DMSEntityRunHistoryPresenter(
			IUnityContainer container,
			IDMSEntityRunHistoryView view,
			IManagementServersService dmsSvc, 
			ICommands commands, 
			IIconService iconSvc, 
			IMessageBoxService msgSvc, 
			IEventAggregator aggregator, 
			IEntity entity,
			IDMSJobViewService jobViewService)
		{
			_container = container;
			_dmsSvc = dmsSvc;
			_commands = commands;
			_aggregator = aggregator;
			_iconSvc = iconSvc;
			_msgSvc = msgSvc;

			// Becomes null when the entity does not implement IDMSEntity, and that null is what
			// Refresh passes to the service.
			_dmsEntity = entity as IDMSEntity;
			RunHistory = new ObservableCollection<IDMSRunHistory>();

			// The view maps both Model and Commands to its DataContext, so both assignments leave
			// the presenter as the binding source.
			view.Model = this;
			view.Commands = this;
			this.View = view;
			view.ViewLoaded += HandleViewLoaded;
			view.ViewUnloaded += HandleViewUnloaded;

			_view = view;
			view.SelectionChanged += HandleSelectionChanged;

			// Both handlers run on the UI thread because Refresh edits RunHistory, which the grid
			// is bound to.
			_aggregator.GetEvent<RunStartedEvent>().Subscribe(HandleIncreaseRunCount, ThreadOption.UIThread);
			_aggregator.GetEvent<RunStoppedEvent>().Subscribe(HandleDecreaseRunCount, ThreadOption.UIThread);

			ActivationManager.SetActivationChangedListener(View as DependencyObject, HandleActivationChanged);

			DeleteCmd = new VisualCommand(ExecuteRemove, Resources.CommandsDelete, _iconSvc.GetActionIcon(@"Delete16.png"), Resources.CommandsDeleteTooltip);
			ViewLogCmd = new VisualCommand(ExecuteViewLog, Resources.CommandsViewLog, _iconSvc.GetActionIcon(@"Log16.png"), Resources.CommandsViewLogTooltip);
			StopCmd = new VisualCommand(ExecuteStop, Resources.CommandStop, _iconSvc.GetActionIcon("Stop16.png"), Resources.CommandsStopTooltip);
			ViewStatusCmd = new VisualCommand(ExecuteViewStatus, Resources.CommandViewStatus, _iconSvc.GetActionIcon("RunStatusView16.png"), Resources.CommandViewStatusToolTip);

			_commands.OpenLog.RegisterCommand(ViewLogCmd);
			_commands.Stop.RegisterCommand(StopCmd);
			_commands.Delete.RegisterCommand(DeleteCmd);

			// Ties the Delete key on the view to the shared Delete command, which runs DeleteCmd
			// while it is registered.
			_commands.AddKeyBinding(_view, _commands.Delete);

			Header = Resources.RunHistoryHeader;

			JobViewService = jobViewService;
		}

		#endregion

		#region Public Properties

		public ObservableCollection<IDMSRunHistory> RunHistory
		{
			get
			{
				return _dmsHistory;
			}

			set
			{
				// Assigning the same collection instance again raises no PropertyChanged.
				if (_dmsHistory == value) return;
				_dmsHistory = value;
				FirePropertyChanged("RunHistory");
			}
		}

		private IDMSJobViewService JobViewService { get; set; }

		#endregion

		#region Private Methods

		/// <summary>
		/// Pauses the timer service while the job view is shown. With an empty selection, index 0
		/// throws, and the finally block still restarts the timer. UpdateCommands enables this
		/// command only when exactly one run is selected.
		/// </summary>
		void ExecuteViewStatus()
		{
			var timerSvc = _container.Resolve<ITimerService>();
			timerSvc.Stop();
			try
			{
				var selectedEntities = this.SelectedEntities;
				var selectedEntity = selectedEntities[0];

				JobViewService.ViewJob(selectedEntity);
			}
			finally
			{
				timerSvc.Start();
			}
		}

		#endregion

		#region Handle Event Methods

		void HandleViewLoaded(object src, EventArgs e)
		{
			if (_initLoad)
			{
				Refresh();
				_initLoad = false;
			}
			// The View Log and Stop commands are shown while the view is loaded and collapsed
			// again by HandleViewUnloaded.
			ViewLogCmd.Visibility = Visibility.Visible;
			StopCmd.Visibility = Visibility.Visible;
			UpdateCommands();
		}

		void HandleIncreaseRunCount(IDMSEntity source)
		{
			Refresh();
		}

		void HandleDecreaseRunCount(IDMSRunHistory source)
		{
			Refresh();
		}

		#region Refresh

		/// <summary>
		/// Merges the service's current history into the existing collection rather than replacing
		/// it. This keeps the grid's binding and row objects intact: stale rows are removed and
		/// disposed, and new rows are appended. The membership tests use Contains, so they depend
		/// on how IDMSRunHistory compares for equality.
		/// </summary>
		public void Refresh()
		{
			// Track currently selected items
			IList<string> selectedIds = new List<string>();
			foreach (IDMSRunHistory selectedEntity in this.SelectedEntities)
			{
				selectedIds.Add(selectedEntity.ID);
			}

			// Get IEntities from IManagementServersService
			IList<IDMSRunHistory> entities = null;
			try
			{
				// The flag is switched on only around the fetch and is switched off in the finally
				// block, so it is cleared even when GetRunHistory throws.
				_dmsSvc.SetOnceHistoryFromDMSServer(_dmsEntity, true);
				entities = _dmsSvc.GetRunHistory(_dmsEntity, null);
			}
			finally
			{
				_dmsSvc.SetOnceHistoryFromDMSServer(_dmsEntity, false);
			}

			// Remove deleted entries from the collection
			foreach (var item1 in RunHistory.ToList())
			{
				// Was this item deleted?
				if (!entities.Contains(item1))
				{
					// Yes, remove it
					RunHistory.Remove(item1);
					// The item is disposed only after it has left the bound collection.
					item1.Dispose();
				}
			}

			// Add new entities to the collection
			foreach (var item2 in entities)
			{
				if (!RunHistory.Contains(item2))
				{
					RunHistory.Add(item2);
				}
			}

			// Update the UI
			UpdateCommands();
		}

		#endregion

		void HandleViewUnloaded(object src, EventArgs e)
		{
			ViewLogCmd.Visibility = Visibility.Collapsed;
			StopCmd.Visibility = Visibility.Collapsed;
		}

		void UpdateCommands()
		{
			// Example: one row selected whose run is stoppable enables View Log, Delete and Stop.
			// ViewStatus is also enabled when the run is running or has state. Two rows enable
			// only Delete.
			int selectedCount = _view.SelectedItems.Count;

			// The Count check on SelectedEntities short-circuits before any index 0 access below,
			// so those reads never run on an empty list.
			bool isEntitySelected = _view.SelectedItems.Count == 1 && SelectedEntities.Count == 1;
			bool isAtLeastOneEntitySelcted = _view.SelectedItems.Count >= 1;

			// View Status
			ViewStatusCmd.IsEnabled = isEntitySelected && (_SelectedEntities[0].IsRunning() || (!_SelectedEntities[0].IsRunning() && _SelectedEntities[0].HasState));

			// Delete
			DeleteCmd.IsEnabled = isAtLeastOneEntitySelcted;

			// ViewLog
			ViewLogCmd.IsEnabled = isEntitySelected;

			// Stop
			StopCmd.IsEnabled = isEntitySelected && DMSCommon.isStoppable(_SelectedEntities[0].RunState);
		}

		void HandleActivationChanged(object source, ActivationChangedEventArgs e)
		{
			// Activation state is copied to all four commands before the enabled flags are
			// recomputed.
			ViewStatusCmd.IsActive = e.IsActive;
			DeleteCmd.IsActive = e.IsActive;
			StopCmd.IsActive = e.IsActive;
			ViewLogCmd.IsActive = e.IsActive;

			UpdateCommands();
		}

		void ExecuteStop()
		{
			// Ignores the request unless exactly one run is selected.
			if (SelectedEntities.Count != 1) return;

			_dmsSvc.StopJob(SelectedEntities[0]);
		}

		void ExecuteViewLog()
		{
			// Nothing happens when the service returns no stream. Otherwise the whole log is read
			// into the dialog, and the stream is closed after the dialog is shown.
			System.IO.StreamReader stream = _dmsSvc.GetLogInformation(SelectedEntities[0]);
			if (stream != null)
			{
				var logText = stream.ReadToEnd();

				DMSRunHistoryLogDialogPresenter dialog = new DMSRunHistoryLogDialogPresenter(_container.Resolve<IDMSRunHistoryLogView>(), _container);
				dialog.LogText = logText;
				dialog.Title = string.Format(Resources.DMSRunHistoryLogViewLabel, SelectedEntities[0].Name, SelectedEntities[0].RequestId);
				dialog.Width = 500;
				dialog.Height = 600;

				// We may take a while to review the log. So, pause the timer
				var timeSvc = _container.Resolve<ITimerService>();
				timeSvc.Stop();
				dialog.Show();
				timeSvc.Start();

				// Close the stream here - you don't need it anymore - the stream is for this dialog only
				stream.Close();
			}
		}

		/// <summary>
		/// Refresh runs whether or not every item was deleted, so the grid shows whatever remains
		/// on the server. A false return from DeleteRunHistory only adds an error message box.
		/// </summary>
		void ExecuteRemove()
		{
			// Attempt to delete the selected item(s). If everything is not deleted, then notify the user
			if (!_dmsSvc.DeleteRunHistory(SelectedEntities))
			{
				_container.Resolve<IMessageBoxService>().Show(Resources.DMSRunHistoryLogPresenterNotAllDeletedMessage, Resources.DMSRunHistoryLogPresenterErrorLabel, MessageBoxButton.OK, MessageBoxImage.Error);
			}

			// Let the Refresh() clean things up
			Refresh();
		}

		#endregion

		#region Selection
		private IList<IDMSRunHistory> SelectedEntities
		{
			get
			{
				if (_SelectedEntities == null) _SelectedEntities = new List<IDMSRunHistory>(0);
				return _SelectedEntities;
			}

			set
			{
				_SelectedEntities = value;
			}
		}

		void HandleSelectionChanged(object source, SelectionEventArgs e)
		{
			// The view builds a new List<IDMSRunHistory> for each event, which is what lets this
			// cast succeed. Any other IList type would yield null, and the getter would then
			// report an empty selection.
			SelectedEntities = e.SelectedItems as List<IDMSRunHistory>;
			UpdateCommands();
		}
		#endregion

		#region IUnityPresenter Members

		public object View { get; private set; }
		public object Header { get; private set; }
		
		#endregion

		#region IDisposable Members
		/// <summary>
		/// Undoes the constructor's subscriptions and command registrations. After this, _commands
		/// is null, so the presenter is not reused.
		/// </summary>
		public void Dispose()
		{
			_aggregator.GetEvent<RunStartedEvent>().Unsubscribe(HandleIncreaseRunCount);
			_aggregator.GetEvent<RunStoppedEvent>().Unsubscribe(HandleDecreaseRunCount);

			_commands.Stop.UnregisterCommand(StopCmd);
			_commands.OpenLog.UnregisterCommand(ViewLogCmd);

			_commands.Delete.UnregisterCommand(DeleteCmd);

			_commands = null;
		}
		#endregion

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;
		private void FirePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region IEntityDetailsTabPresenter Members

		public VisualCommand ViewLogCmd { get; private set; }
		public VisualCommand DeleteCmd { get; private set; }
		public VisualCommand StopCmd { get; private set; }
		public VisualCommand ViewStatusCmd { get; private set; }

		#endregion
	}
}

/*
 * Groups the commands that act on the selected management-server entities and forwards each one to
 * IManagementServerCommandBehaviors, which does the work on the stored selection. The constructor
 * builds two sets over the same handlers. VisualCommand properties carry a label, icon and tooltip
 * for the view to bind. AgentCommand2 fields, plus DeleteCmd and RefreshCmd, are registered into
 * the shared CompositeCommand objects from ICommands. Assigning SelectedItems, or a
 * ServerConnectedEvent, makes Refresh recompute the selection-dependent IsEnabled flags from each
 * entity's Type and ContainerType. Dispose undoes the registrations and the subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;

using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;

using UProperties = FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Events;
using FendeVel.Unity.IntegrationServers.Views.DMSEntityListView;

namespace FendeVel.Unity.IntegrationServers.Commands
{
	public class ManagementServerCommands : IManagementServerCommands, ISelectionConsumer<IDMSEntity>, IRefreshable, IDisposable, INotifyPropertyChanged
	{
		#region Events
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		#region Fields

		/// <summary>
		/// Logger named after this type's namespace rather than after the type itself.
		/// </summary>
		private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

		private IUnityContainer _container;
		private IEventAggregator _aggregator;
		private ICommands _commands;
		private IIconService _iconSvc;
		private IManagementServerCommandBehaviors _behaviors;
		private IManagementServersService _serverSvc;

		/// <summary>
		/// Twins of the VisualCommand properties that share their handlers; these are the ones
		/// added to the shared composite commands, and Refresh sets IsEnabled on both members of
		/// each pair.
		/// </summary>
		private AgentCommand2 _cmdFindInLeftPane;
		private AgentCommand2 _cmdRun;
		private AgentCommand2 _cmdTestService;
		private AgentCommand2 _cmdUnloadProcesses;
		private AgentCommand2 _cmdExpandAll;
		private AgentCommand2 _cmdCreateJobWSDL;
		private AgentCommand2 _cmdCopyWSDLTo;

		private object _view;
		/// <summary>
		/// Kept non-null because the SelectedItems setter replaces null with an empty list, so the
		/// handlers and Refresh can read Count without a null check.
		/// </summary>
		private List<IDMSEntity> _selectedEntities = new List<IDMSEntity>(0);

		#endregion Fields

		#region Constructors (1) 

		public ManagementServerCommands(IUnityContainer container
			, IEventAggregator aggregator
			, IManagementServerCommandBehaviors behaviors
			, ICommands commands
			, IIconService iconSvc
			, IManagementServersService serverSvc)
		{
			_container = container;
			_aggregator = aggregator;
			_commands = commands;
			_serverSvc = serverSvc;
			_iconSvc = iconSvc;
			_behaviors = behaviors;

			// ThreadOption.UIThread makes HandleServerConnected, and with it the IsEnabled changes
			// made by Refresh, run on the UI thread whatever thread publishes the event.
			_aggregator.GetEvent<ServerConnectedEvent>().Subscribe(HandleServerConnected, ThreadOption.UIThread);

			_cmdFindInLeftPane = new AgentCommand2(ExecuteFindInLeftPane, true);
			_cmdRun = new AgentCommand2(ExecuteRun, true);
			_cmdTestService = new AgentCommand2(ExecuteTestService, true);
			_cmdCreateJobWSDL = new AgentCommand2(ExecuteCreateJobWSDL, true);
			_cmdCopyWSDLTo = new AgentCommand2(ExecuteCopyWSDLTo, true);
			_cmdUnloadProcesses = new AgentCommand2(ExecuteUnloadProcesses, true);
			_cmdExpandAll = new AgentCommand2(ExecuteExpandAll, true);

			// Enabled from the start because refreshing does not depend on the selection; Refresh
			// never changes its IsEnabled, and only RefreshActive changes its IsActive.
			this.RefreshCmd = new VisualCommand(ExecuteRefresh, UProperties.Resources.CommandsRefresh, _iconSvc.GetActionIcon("Refresh16.png"), UProperties.Resources.CommandsRefreshTooltip)
			{
				IsEnabled = true
			};
			this.DeleteCmd = new VisualCommand(ExecuteRemove, UProperties.Resources.CommandsDelete, _iconSvc.GetActionIcon("Delete16.png"), UProperties.Resources.CommandsDeleteTooltip);
			this.ExportAsFileCmd = new VisualCommand(ExecuteExportAsFile, UProperties.Resources.CommandsExportToFileFromManagementServer, _iconSvc.GetActionIcon("Export16.png"), UProperties.Resources.CommandsExportToFileFromManagementServerTooltip);
			this.ExportToRepositoryCmd = new VisualCommand(ExecuteExportToRepository, UProperties.Resources.CommandsExportToRepositoryFromManagementServer, _iconSvc.GetActionIcon("Export16.png"), UProperties.Resources.CommandsExportToRepositoryFromManagementServerTooltip);
			this.ImportFromFileCmd = new VisualCommand(ExecuteImportFromFile, UProperties.Resources.CommandsImportFromFileToManagementServer, _iconSvc.GetActionIcon("Import16.png"), UProperties.Resources.CommandsImportFromFileToManagementServerTooltip);
			this.ImportFromRepositoryCmd = new VisualCommand(ExecuteImportFromRepository, UProperties.Resources.CommandsImportFromRepositoryToManagementServer, _iconSvc.GetActionIcon("Import16.png"), UProperties.Resources.CommandsImportFromRepositoryToManagementServerTooltip);
			this.RunCmd = new VisualCommand(ExecuteRun, UProperties.Resources.CommandsRun, _iconSvc.GetActionIcon("Run16.png"), UProperties.Resources.CommandsRunTooltip);
			this.TestServiceCmd = new VisualCommand(ExecuteTestService, UProperties.Resources.CommandsTestService, _iconSvc.GetActionIcon("Test16.png"), UProperties.Resources.CommandsTestServiceTooltip);
			this.CreateJobWSDLCmd = new VisualCommand(ExecuteCreateJobWSDL, UProperties.Resources.CommandsCreateJobWSDL, _iconSvc.GetActionIcon("WSDL16.png"), UProperties.Resources.CommandsCreateJobWSDLTooltip);
			this.FindInLeftPaneCmd = new VisualCommand(ExecuteFindInLeftPane, UProperties.Resources.CommandsFindInLeftPane, _iconSvc.GetActionIcon("FindIn16.png"), UProperties.Resources.CommandsFindInLeftPaneTooltip);
			this.CopyWSDLToCmd = new VisualCommand(ExecuteCopyWSDLTo, UProperties.Resources.CommandsCopyWSDLToText, _iconSvc.GetActionIcon("SaveAs16.png"), UProperties.Resources.CommandsCopyWSDLToTooltip);
			this.UnloadProcessesCmd = new VisualCommand(ExecuteUnloadProcesses, UProperties.Resources.CommandsUnloadProcesses, _iconSvc.GetActionIcon("ProcessUnload16.png"), UProperties.Resources.CommandsUnloadProcessesTooltip);
			this.ExpandAllCmd = new VisualCommand(ExecuteExpandAll, UProperties.Resources.CommandsExpandAllText, _iconSvc.GetActionIcon("ExpandAll16.png"), UProperties.Resources.CommandsExpandAllTooltip);

			((CompositeCommand)_commands.Delete).RegisterCommand(this.DeleteCmd);
			((CompositeCommand)_commands.UnloadProcesses).RegisterCommand(_cmdUnloadProcesses);
			((CompositeCommand)_commands.TestService).RegisterCommand(_cmdTestService);
			((CompositeCommand)_commands.CreateJobWSDL).RegisterCommand(_cmdCreateJobWSDL);
			((CompositeCommand)_commands.CopyWSDLTo).RegisterCommand(_cmdCopyWSDLTo);
			((CompositeCommand)_commands.Run).RegisterCommand(_cmdRun);
			((CompositeCommand)_commands.FindInLeftPane).RegisterCommand(_cmdFindInLeftPane);
			((CompositeCommand)_commands.Refresh).RegisterCommand((RefreshCmd));
			((CompositeCommand)_commands.ExpandAll).RegisterCommand(_cmdExpandAll);
		}

		#endregion Constructors 
		#region Properties 

		public object View
		{
			get { return _view; }
			// Pushes the same view object to the behaviors so both refer to one view; skipped when
			// _behaviors is null.
			set
			{
				_view = value;

				if (_behaviors != null)
					_behaviors.View = value;
			}
		}

		#region Commands
		public VisualCommand RefreshCmd { get; private set; }
		public VisualCommand UnloadProcessesCmd { get; private set; }
		public VisualCommand FindInLeftPaneCmd { get; private set; }
		public VisualCommand RunCmd { get; private set; }
		public VisualCommand TestServiceCmd { get; private set; }
		public VisualCommand CreateJobWSDLCmd { get; private set; }
		public VisualCommand CopyWSDLToCmd { get; private set; }
		public VisualCommand DeleteCmd { get; private set; }
		public VisualCommand ExportAsFileCmd { get; private set; }
		public VisualCommand ExportToRepositoryCmd { get; private set; }
		public VisualCommand ImportFromFileCmd { get; private set; }
		public VisualCommand ImportFromRepositoryCmd { get; private set; }
		public VisualCommand ExpandAllCmd { get; private set; }
		#endregion

		public List<IDMSEntity> SelectedItems
		{
			set
			{
				// Replacing the selection re-evaluates all command states at once, so the enabled
				// flags always match the last list assigned.
				_selectedEntities = value ?? new List<IDMSEntity>(0);
				this.Refresh();
			}
		}

		#region IManagementServerCommands Members

		/// <summary>
		/// Write-only switch applied to every registered command except RefreshCmd, that is
		/// DeleteCmd plus the seven AgentCommand2 fields; RefreshCmd has its own switch in
		/// RefreshActive.
		/// </summary>
		public bool IsActive
		{
			set
			{
				this.DeleteCmd.IsActive = value;
				_cmdTestService.IsActive = value;
				_cmdCreateJobWSDL.IsActive = value;
				_cmdCopyWSDLTo.IsActive = value;
				_cmdRun.IsActive = value;
				_cmdUnloadProcesses.IsActive = value;
				_cmdFindInLeftPane.IsActive = value;
				_cmdExpandAll.IsActive = value;
			}
		}

		public bool RefreshActive
		{
			set
			{
				this.RefreshCmd.IsActive = value;
			}
		}
		#endregion

		#endregion Properties 

		#region Methods 

		#region Command Handlers

		/// <summary>
		/// Delegates to the behaviors' Refresh; this is separate from this class's Refresh, which
		/// only recomputes command states.
		/// </summary>
		void ExecuteRefresh()
		{
			_behaviors.Refresh();
		}

		void ExecuteRetryLogin()
		{
			_behaviors.RetryLogin(_selectedEntities);
		}

		void ExecuteUnloadProcesses()
		{
			_behaviors.UnloadProcesses(_selectedEntities);
		}

		void ExecuteExpandAll()
		{
			_behaviors.ExpandAll(_selectedEntities);
		}

		/// <summary>
		/// Run, CopyWSDLTo, CreateJobWSDL and TestService act on exactly one entity and do nothing
		/// for zero or several, matching Refresh, where the flags enabling them all require one
		/// selected item.
		/// </summary>
		void ExecuteRun()
		{
			if (_selectedEntities.Count != 1)
				return;

			_behaviors.Run(_selectedEntities[0]);
		}

		void ExecuteCopyWSDLTo()
		{
			if (_selectedEntities.Count != 1)
				return;

			_behaviors.CopyWSDLTo(_selectedEntities[0]);
		}

		void ExecuteCreateJobWSDL()
		{
			if (_selectedEntities.Count != 1)
				return;

			_behaviors.CreateJobWSDL(_selectedEntities[0]);
		}

		void ExecuteTestService()
		{
			if (_selectedEntities.Count != 1)
				return;

			_behaviors.TestService(_selectedEntities[0]);
		}

		void ExecuteFindInLeftPane()
		{
			_behaviors.FindInLeftPane(_selectedEntities[0]);
		}

		void ExecuteImportFromFile()
		{
			_behaviors.ImportFromFile();
		}

		/// <summary>
		/// The import target is the first selected entity, or null when nothing is selected; any
		/// further selected entities are ignored.
		/// </summary>
		void ExecuteImportFromRepository()
		{
			IDMSEntity target = null;
			if (_selectedEntities.Count > 0)
				target = _selectedEntities[0];

			_behaviors.ImportFromRepository(target);
		}

		/// <summary>
		/// Export, Remove and the other list-based handlers pass the stored selection list object
		/// itself.
		/// </summary>
		void ExecuteExportAsFile()
		{
			_behaviors.ExportAsFile(_selectedEntities);
		}

		void ExecuteExportToRepository()
		{
			_behaviors.ExportToRepository(_selectedEntities);
		}

		void ExecuteRemove()
		{
			_behaviors.Remove(_selectedEntities);
		}

		#endregion Command Handlers

		/// <summary>
		/// Updates the enabled states of the commands according to the current selected set of IE "Server" objects.
		/// </summary>
		/// <param name="refreshParams">Unused.</param>
		public bool Refresh(params object[] refreshParams)
		{
			// calculate command states as local variables before assigning to UI
			bool nothingSelected = _selectedEntities.Count == 0;

			bool oneSelected = _selectedEntities.Count == 1;
			bool selectedSetNonEmpty = _selectedEntities.Count > 0;

			// A single job: exactly one entity, not a folder or "DMSOther", whose ContainerType is
			// "Batch" or "Profile". For example, one such entity in a "Batch" container enables
			// RunCmd; the same entity under "Profile" also enables Run, but through
			// hasSelectionProfiles it disables export and import.
			bool isJobAndSelected = oneSelected
				&& _selectedEntities[0].Type != "DMSRequiredFolder"
				&& _selectedEntities[0].Type != "DMSFolder"
				&& _selectedEntities[0].Type != "DMSOther"
				&& (_selectedEntities[0].ContainerType == "Batch"
				|| _selectedEntities[0].ContainerType == "Profile");

			// A single service: exactly one entity that is not a data- or process-service folder
			// or "DMSOther", in a "RealTimeDataService" or "RealTimeProcessService" container; it
			// gates TestService, CreateJobWSDL and CopyWSDLTo.
			bool isServiceAndSelected = oneSelected
				&& _selectedEntities[0].Type != "DMSRequiredDataServiceFolder"
				&& _selectedEntities[0].Type != "DMSDataServiceFolder"
				&& _selectedEntities[0].Type != "DMSRequiredProcessServiceFolder"
				&& _selectedEntities[0].Type != "DMSProcessServiceFolder"
				&& _selectedEntities[0].Type != "DMSOther"
				&& (_selectedEntities[0].ContainerType == "RealTimeDataService"
				|| _selectedEntities[0].ContainerType == "RealTimeProcessService");

			// selectedSetNonEmpty is needed because All returns true on an empty sequence; without
			// it an empty selection would count as all servers.
			bool areServersSelected = selectedSetNonEmpty && _selectedEntities.All(entity => entity.Type == "DMSServer");
			bool singleServerSelected = _selectedEntities.Count == 1 && areServersSelected;

			bool isALoadSelected = false;
			bool hasSelectionProfiles = false;
			// The && short-circuit reads IsWSDLCreated only when exactly one service is selected,
			// so index 0 is never read on an empty list.
			bool wsdlCreated = isServiceAndSelected && _selectedEntities[0].IsWSDLCreated;
			// check to see if folders and/or loads are selected
			foreach (var entity in _selectedEntities)
			{
				// Any folder type anywhere in the selection sets isALoadSelected, which disables
				// DeleteCmd.
				if (entity.Type == "DMSRequiredFolder"
					|| entity.Type == "DMSFolder"
					|| entity.Type == "DMSRequiredDataServiceFolder"
					|| entity.Type == "DMSDataServiceFolder"
					|| entity.Type == "DMSRequiredProcessServiceFolder"
					|| entity.Type == "DMSProcessServiceFolder")
					isALoadSelected = true;

				// One entity in a "Profile" container anywhere in the selection is enough to
				// disable both export commands and both import commands.
				if (entity.ContainerType == "Profile")
					hasSelectionProfiles = true;
			}

			bool canUnloadProcesses = false;
			if (singleServerSelected)
			{
				// Unloading needs one server that implements IISEntity and reports a non-null
				// Version; a server of any other entity type keeps the command disabled.
				var iEntity = _selectedEntities[0] as IISEntity;
				if (iEntity != null)
				{
					canUnloadProcesses = iEntity.Version != null;
				}
			}
			// Each VisualCommand and its AgentCommand2 twin receive the same value, so the bound
			// button and the shared composite command agree.
			UnloadProcessesCmd.IsEnabled = singleServerSelected && canUnloadProcesses;
			ExpandAllCmd.IsEnabled = areServersSelected;
			_cmdExpandAll.IsEnabled = areServersSelected;
			_cmdUnloadProcesses.IsEnabled = singleServerSelected && canUnloadProcesses;
			// Worked case: one non-folder entity in a "RealTimeDataService" container gives
			// isServiceAndSelected true and areServersSelected and hasSelectionProfiles false, so
			// ExportAsFile is enabled; ExportToRepository needs only a non-empty, non-server,
			// profile-free selection.
			ExportAsFileCmd.IsEnabled = !areServersSelected && !hasSelectionProfiles && (isJobAndSelected || isServiceAndSelected);
			ExportToRepositoryCmd.IsEnabled = !areServersSelected && !hasSelectionProfiles && selectedSetNonEmpty;
			// With nothing selected all flags here are false, so both import commands are enabled;
			// selecting one server makes areServersSelected true and disables them.
			ImportFromFileCmd.IsEnabled = (nothingSelected || !areServersSelected) && (!hasSelectionProfiles && !isJobAndSelected) && !isServiceAndSelected;
			ImportFromRepositoryCmd.IsEnabled = (nothingSelected || !areServersSelected) && (!hasSelectionProfiles && !isJobAndSelected) && !isServiceAndSelected;
			// Delete needs a non-empty selection with no folder; a selection made only of servers
			// disables it, while servers mixed with other entities leave areServersSelected false.
			DeleteCmd.IsEnabled = selectedSetNonEmpty && !isALoadSelected && !areServersSelected;
			RunCmd.IsEnabled = isJobAndSelected;
			_cmdRun.IsEnabled = isJobAndSelected;
			TestServiceCmd.IsEnabled = isServiceAndSelected;
			_cmdTestService.IsEnabled = isServiceAndSelected;
			CreateJobWSDLCmd.IsEnabled = isServiceAndSelected;
			_cmdCreateJobWSDL.IsEnabled = isServiceAndSelected;
			// Copying the WSDL also requires the selected service to report IsWSDLCreated.
			CopyWSDLToCmd.IsEnabled = isServiceAndSelected && wsdlCreated;
			_cmdCopyWSDLTo.IsEnabled = isServiceAndSelected && wsdlCreated;
			// Find in the left pane is offered for any single entity, whatever its type.
			FindInLeftPaneCmd.IsEnabled = oneSelected;
			_cmdFindInLeftPane.IsEnabled = oneSelected;

			// Always returns true.
			return true;
		}

		/// <summary>
		/// Handles the successful connection to a management server.
		/// </summary>
		/// <param name="name">The friendly name of the management server.</param>
		void HandleServerConnected(string name)
		{
			// A connection of any server re-evaluates command states for the current selection;
			// the server name is not used.
			this.Refresh();
		}

		void RefreshEntities()
		{
			// Asks the server service to refresh each selected entity, one call per entity, in
			// list order.
			_selectedEntities.ForEach(entity => _serverSvc.RefreshEntity(entity));
		}
		#endregion Methods 

		#region IDisposable Members
		/// <summary>
		/// Unregisters the same nine commands the constructor registered, after deactivating them,
		/// then drops the ServerConnectedEvent subscription so the aggregator stops calling back
		/// into this instance.
		/// </summary>
		public void Dispose()
		{
			this.IsActive = false; // remove "event handlers" from commands
			((CompositeCommand)_commands.Delete).UnregisterCommand(DeleteCmd);
			((CompositeCommand)_commands.UnloadProcesses).UnregisterCommand(_cmdUnloadProcesses);
			((CompositeCommand)_commands.ExpandAll).UnregisterCommand(_cmdExpandAll);
			((CompositeCommand)_commands.Run).UnregisterCommand(_cmdRun);
			((CompositeCommand)_commands.TestService).UnregisterCommand(_cmdTestService);
			((CompositeCommand)_commands.CreateJobWSDL).UnregisterCommand(_cmdCreateJobWSDL);
			((CompositeCommand)_commands.CopyWSDLTo).UnregisterCommand(_cmdCopyWSDLTo);
			((CompositeCommand)_commands.FindInLeftPane).UnregisterCommand(_cmdFindInLeftPane);
			((CompositeCommand)_commands.Refresh).UnregisterCommand((RefreshCmd));
			_aggregator.GetEvent<ServerConnectedEvent>().Unsubscribe(HandleServerConnected);
		}
		#endregion
	}
}

/*
 * Shows the children of one management-server container entity as a list of row models and drives
 * the commands for the rows the user selects. The constructor wires the view, builds the
 * VisualCommands and registers them with the shared command set. It also subscribes to
 * run-started, run-stopped and entity-deleted events on the UI thread. On the first view load,
 * Refresh fetches the children, rebuilds the observable collection that is the view's model,
 * restores the selection by ID and fills each row's running count. Selection, activation,
 * default-action and refresh paths all recompute command enablement in UpdateCommands, and the
 * Execute methods pass the selected entities to the behaviors object. Dispose undoes the command
 * registrations and event subscriptions once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using FendeVel.Unity;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.AbstractViewHost;
using FendeVel.Unity.Common.Views.ProgressBarDialog;
using FendeVel.Unity.Common.Utilities;
using FendeVel.Unity.IntegrationServers.Events;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Scheduling;
using FendeVel.Unity.IntegrationServers.Services;
using FendeVel.Unity.IntegrationServers.Views;
using FendeVel.Unity.IntegrationServers.Views.DMSEntityListView;
// (no image management tab in this module: its namespace would hide FendeVel.Unity.Common for the views)
using FendeVel.Unity.IntegrationServers.Views.LoadServiceDialog;
using FendeVel.Unity.IntegrationServers.Views.RequestRunAsDialog;
using FendeVel.Unity.IntegrationServers.Views.RequestCredentials;
using FendeVel.Unity.IntegrationServers.Views.ScheduleConfigurationViewHost;
using FendeVel.Unity.IntegrationServers.Views.RunServiceViewHost;
using FendeVel.Unity.IntegrationServers.Views.SelectFilesAndFoldersDialog;
using FendeVel.Unity.IntegrationServers.Views.PermissionsDialog;
using FendeVel.Unity.IntegrationServers.Views.ViewWSDLDialog;
using FendeVel.Unity.IntegrationServers.Views.RunningServicesDialog;
using FendeVel.Unity.IntegrationServers.Views.TestServiceDialog;
using FendeVel.Unity.IntegrationServers.Views.OutputFieldMappingDialog;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityListView
{
    public class DMSEntityListPresenter : IDMSEntityListPresenter
    {
        #region "Fields and Properties"
        #region private
        /// <summary>
        /// Used to resolve services and to create the child container for the permissions dialog.
        /// </summary>
        IUnityContainer _container;
        IManagementServersService _dmsSvc;
        ICommands _commands;
        /// <summary>
        /// Carries out every action the commands trigger; this presenter only picks which entities
        /// to pass and when a command is enabled.
        /// </summary>
        IManagementServerCommandBehaviors _behaviors;
        /// <summary>
        /// The container whose children are listed; its ContainerType decides the header, the count
        /// shown and which history is loaded.
        /// </summary>
        IDMSEntity _dmsEntity;
        IEventAggregator _aggregator;
        IIconService _iconSvc;
        /// <summary>
        /// The same collection instance is assigned to view.Model, so adding, clearing or removing
        /// rows here is what the view displays.
        /// </summary>
        ObservableCollection<DMSRunnablePM> _entities;
        IDMSEntityListView _view;
        /// <summary>
        /// Backing field for SelectedEntities; read through that property so a null field becomes
        /// an empty list.
        /// </summary>
        IList<DMSRunnablePM> _SelectedEntities;
        #endregion

        #region public
        /// <summary>
        /// Find in left pane command
        /// </summary>
        public VisualCommand FindInLeftPaneCmd { get; private set; }

        /// <summary>
        /// Run the service command
        /// </summary>
        public VisualCommand RunCmd { get; private set; }

        /// <summary>
        /// Test the service command
        /// </summary>
        public VisualCommand TestServiceCmd { get; private set; }

        /// <summary>
        /// Create the job wsdl command
        /// </summary>
        public VisualCommand CreateJobWSDLCmd { get; private set; }

        /// <summary>
        /// Copy job WSDL to the selected service command
        /// </summary>
        public VisualCommand CopyWSDLToCmd { get; private set; }

        /// <summary>
        /// Removes the selected container and its contents
        /// </summary>
        public VisualCommand DeleteCmd { get; private set; }

        /// <summary>
        /// Export the selected folders/files to the repository command
        /// </summary>
        public VisualCommand ExportToRepositoryCmd { get; private set; }

        /// <summary>
        ///  Import selected repository files into MSC command
        /// </summary>
        public VisualCommand ImportFromRepositoryCmd { get; private set; }

        /// <summary>
        /// Whether the folders still have to be loaded for the first time
        /// </summary>
        bool _initLoad = true;

        /// <summary>
        /// Permissions Command
        /// </summary>
        public VisualCommand PermissionsCmd { get; private set; }
        #endregion
        #endregion
        
        /// <summary>
        /// The entity argument must implement IDMSEntity and the view must be a DependencyObject;
        /// otherwise the cast below gives null and the ContainerType reads throw, or the
        /// activation-listener cast throws.
        /// </summary>
        public DMSEntityListPresenter(IUnityContainer container, IDMSEntityListView view, IManagementServersService dmsSvc, IManagementServerCommandBehaviors behaviors, ICommands commands,IIconService iconSvc, IEventAggregator aggregator, IEntity entity)
        {
            _container = container;
            _dmsSvc = dmsSvc;
            _behaviors = behaviors;
            _commands = commands;
            _aggregator = aggregator;
            _iconSvc = iconSvc;
            _view = view;

            _dmsEntity = entity as IDMSEntity;
            _entities = new ObservableCollection<DMSRunnablePM>();
            // Rows are added later by Refresh, so the view starts with an empty model.
            view.Model = _entities;

            // Loaded counts are shown only for RealTimeDataService containers; IsRunEnabled also
            // chooses the run-history path over the loaded-services path in Refresh.
            view.ShowLoadedCount = _dmsEntity.ContainerType == "RealTimeDataService";
            view.IsRunEnabled = (_dmsEntity.ContainerType == "Batch" || _dmsEntity.ContainerType == "Profile");

            // The presenter is both data context and command source, so the view binds to the
            // public VisualCommand properties.
            view.ViewDataContext = this;
            view.Commands = this;
            view.SelectionChanged += new SelectionEventHandler(HandleSelectionChanged);
            view.DefaultAction += new DefaultActionEventHandler(HandleDefaultAction);
            view.ViewLoaded += new EventHandler(HandleViewLoaded);
            view.ViewUnloaded += new EventHandler(HandleViewUnloaded);
            // Handing the view to the behaviors object lets the actions work against this list
            // view.
            _behaviors.View = view;

            DeleteCmd = new VisualCommand(ExecuteRemove, Properties.Resources.CommandsDelete, _iconSvc.GetActionIcon("Delete16.png"), Properties.Resources.CommandsDeleteTooltip);
            ExportToRepositoryCmd = new VisualCommand(ExecuteExportToRepository, Properties.Resources.CommandsExportToRepositoryFromManagementServer, _iconSvc.GetActionIcon("Export16.png"), Properties.Resources.CommandsExportToRepositoryFromManagementServerTooltip);
            ImportFromRepositoryCmd = new VisualCommand(ExecuteImportFromRepository, Properties.Resources.CommandsImportFromRepositoryToManagementServer, _iconSvc.GetActionIcon("Import16.png"), Properties.Resources.CommandsImportFromRepositoryToManagementServerTooltip);
            RunCmd = new VisualCommand(ExecuteRun, Properties.Resources.CommandsRun, _iconSvc.GetActionIcon("Run16.png"), Properties.Resources.CommandsRunTooltip);
            TestServiceCmd = new VisualCommand(ExecuteTestService, Properties.Resources.CommandsTestService, _iconSvc.GetActionIcon("Test16.png"), Properties.Resources.CommandsTestServiceTooltip);
            FindInLeftPaneCmd = new VisualCommand(ExecuteFindInLeftPane, Properties.Resources.CommandsFindInLeftPane, _iconSvc.GetActionIcon("FindIn16.png"), Properties.Resources.CommandsFindInLeftPaneTooltip);
            CreateJobWSDLCmd = new VisualCommand(ExecuteCreateJobWSDL, Properties.Resources.CommandsCreateJobWSDL, _iconSvc.GetActionIcon("WSDL16.png"), Properties.Resources.CommandsCreateJobWSDLTooltip);
            CopyWSDLToCmd = new VisualCommand(ExecuteCopyWSDLTo, Properties.Resources.CommandsCopyWSDLToText, _iconSvc.GetActionIcon("SaveAs16.png"), Properties.Resources.CommandsCopyWSDLToTooltip);
            PermissionsCmd = new VisualCommand(ExecutePermissions, Properties.Resources.CommandsPermissions, _iconSvc.GetActionIcon("Permissions16.png"), Properties.Resources.CommandsPermissionToolTip);
                        
            // Each command is attached to a shared composite command so global menu or toolbar
            // entries reach it; Dispose detaches the same eight.
            _commands.Delete.RegisterCommand(DeleteCmd);
            // Only Delete gets a keyboard binding on this view.
            _commands.AddKeyBinding(_view, _commands.Delete);
            _commands.Run.RegisterCommand(RunCmd);
            _commands.FindInLeftPane.RegisterCommand(FindInLeftPaneCmd);
            _commands.ImportFromRepositoryToManagementServer.RegisterCommand(ImportFromRepositoryCmd);
            _commands.TestService.RegisterCommand(TestServiceCmd);
            _commands.CreateJobWSDL.RegisterCommand(CreateJobWSDLCmd);
            _commands.CopyWSDLTo.RegisterCommand(CopyWSDLToCmd);
            _commands.Permissions.RegisterCommand(PermissionsCmd);

            // View keeps the same view object typed as object; it is later cast to
            // DependencyObject for activation and for finding the owner window.
            View = view;

            // ThreadOption.UIThread delivers these events on the UI thread, so the handlers can
            // change _entities and row counts directly.
            _aggregator.GetEvent<DMSEntityDeletedEvent>().Subscribe(HandleEntityDeleted, ThreadOption.UIThread);
            _aggregator.GetEvent<RunStartedEvent>().Subscribe(HandleIncreaseRunCount, ThreadOption.UIThread);
            _aggregator.GetEvent<RunStoppedEvent>().Subscribe(HandleDecreaseRunCount, ThreadOption.UIThread);

            ActivationManager.SetActivationChangedListener((DependencyObject)View, new ActivationChangedEventHandler(HandleActivationChanged));

            // With nothing selected yet, UpdateCommands leaves only Import enabled: zeroSelected
            // is true while selectionHasProfile, isRunnable and isWSDLable are all false.
            Header = getHeader();
            UpdateCommands();

        }
        #region ExecuteCommands
        void ExecuteRefresh()
        {
        }

        void ExecuteRun()
        {
            // Exits silently unless exactly one entity is selected; each call to
            // GetDMSEntityFromRunnables builds a fresh list from the selection.
            if (GetDMSEntityFromRunnables().Count != 1)
            {
                return;
            }
            IDMSEntity selectedDMSEntity = GetDMSEntityFromRunnables()[0];
            _behaviors.Run(selectedDMSEntity); 
        }

        void ExecuteCopyWSDLTo()
        {
            // Same single-selection guard as ExecuteRun.
            if (GetDMSEntityFromRunnables().Count != 1)
            {
                return;
            }
            IDMSEntity selectedDMSEntity = GetDMSEntityFromRunnables()[0];
            _behaviors.CopyWSDLTo(selectedDMSEntity);
        }

        void ExecuteCreateJobWSDL()
        {
            // Same single-selection guard as ExecuteRun.
            if (GetDMSEntityFromRunnables().Count != 1)
            {
                return;
            }
            IDMSEntity selectedDMSEntity = GetDMSEntityFromRunnables()[0];
            _behaviors.CreateJobWSDL(selectedDMSEntity);
        }

        void ExecuteTestService()
        {
            // Same single-selection guard as ExecuteRun.
            if (GetDMSEntityFromRunnables().Count != 1)
            {
                return;
            }
            IDMSEntity selectedDMSEntity = GetDMSEntityFromRunnables()[0];
            _behaviors.TestService(selectedDMSEntity);
        }

        void ExecuteFindInLeftPane()
        {
            // Takes the first selected entity; UpdateCommands enables this command only when
            // exactly one row is selected.
            _behaviors.FindInLeftPane(GetDMSEntityFromRunnables()[0]);
        }

        /// <summary>
        /// Import files and folders to Management Server
        /// </summary>
        void ExecuteImportFromRepository()
        {
            IDMSEntity dMSEntity = null;
            IList<IDMSEntity> entities = GetDMSEntityFromRunnables();
            if (entities.Count == 0) //if nothing is selected import to here
            {
                dMSEntity = _dmsEntity;
            }
            else
            {
                // With a selection, the first selected entity is the import target; later selected
                // entities are not used.
                dMSEntity = entities[0];
            }
            _behaviors.ImportFromRepository(dMSEntity);
        }

        void ExecuteExportToRepository()
        {
            // The whole selection is passed, so export and delete act on several entities at once.
            _behaviors.ExportToRepository(GetDMSEntityFromRunnables());
        }

        void ExecuteRemove()
        {
             _behaviors.Remove(GetDMSEntityFromRunnables());
        }

        void ExecutePermissions()
        {
            IList<IDMSEntity> entities = GetDMSEntityFromRunnables();
            if (entities.Count == 0)
            {
                return;
            }


            // The timer service is stopped while the dialog runs and restarted in the finally
            // block, so it resumes even if resolving or showing the dialog throws.
            ITimerService timerService = _container.Resolve<ITimerService>();
            timerService.Stop();
            try
            {

                // The child container holds the registration made below and is disposed when the
                // using block ends, leaving _container unchanged.
                using (IUnityContainer container = _container.CreateChildContainer())
                {

                    // Only the first selected entity is registered as IEntity for the presenter's
                    // resolution, while Entities below receives the full selection.
                    container.RegisterInstance(entities[0] as IEntity);

                    IPermissionsDialogPresenter presenter =  container.Resolve<IPermissionsDialogPresenter>();
                    // The dialog is owned by whichever window hosts this view.
                    presenter.Owner = Window.GetWindow(View as DependencyObject);
                    presenter.Entities = entities;
                    presenter.Show();
                }
            }
            finally
            {
                timerService.Start();
            }
        }
        #endregion

        #region UpdateCommands
        void UpdateCommands()
        {
            // The selection is read once per flag; GetDMSEntityFromRunnables copies it on each
            // call.
            bool zeroSelected = GetDMSEntityFromRunnables().Count == 0;
            bool oneSelected = GetDMSEntityFromRunnables().Count == 1;
            bool atLeastOneSelected = GetDMSEntityFromRunnables().Count > 0;
            // Runnable means one selected entity that is not a folder or DMSOther and lives in a
            // Batch or Profile container.
            bool isRunnable = oneSelected && GetDMSEntityFromRunnables()[0].Type != "DMSRequiredFolder" && GetDMSEntityFromRunnables()[0].Type != "DMSFolder" && GetDMSEntityFromRunnables()[0].Type != "DMSOther" && (GetDMSEntityFromRunnables()[0].ContainerType == "Batch" || GetDMSEntityFromRunnables()[0].ContainerType == "Profile");
            // WSDL actions need one selected entity that is not a service folder or DMSOther and
            // lives in a real-time data or process service container.
            bool isWSDLable = oneSelected && GetDMSEntityFromRunnables()[0].Type != "DMSRequiredDataServiceFolder" && GetDMSEntityFromRunnables()[0].Type != "DMSDataServiceFolder" && GetDMSEntityFromRunnables()[0].Type != "DMSRequiredProcessServiceFolder" && GetDMSEntityFromRunnables()[0].Type != "DMSProcessServiceFolder" && GetDMSEntityFromRunnables()[0].Type != "DMSOther" && (GetDMSEntityFromRunnables()[0].ContainerType == "RealTimeDataService" || GetDMSEntityFromRunnables()[0].ContainerType == "RealTimeProcessService");
            bool selectionHasFolder = false;
            bool selectionHasProfile = false;

            foreach(IDMSEntity entity in GetDMSEntityFromRunnables())
            {
                // Because of the else-if, a folder inside a Profile container sets only
                // selectionHasFolder and not selectionHasProfile.
                if(entity.Type == "DMSRequiredFolder" ||
                    entity.Type == "DMSFolder" ||
                    entity.Type == "DMSRequiredDataServiceFolder" ||
                    entity.Type == "DMSDataServiceFolder" ||
                    entity.Type == "DMSRequiredProcessServiceFolder" ||
                    entity.Type == "DMSProcessServiceFolder")
                {
                    selectionHasFolder = true;
                }
                else if (entity.ContainerType == "Profile")
                {
                    selectionHasProfile = true;
                }
                
            }

            //Export to Repository is enabled when at least one entity is selected and none of them is a profile (read only)
            ExportToRepositoryCmd.IsEnabled = !selectionHasProfile && atLeastOneSelected;
            
            //only enabled when zero is selected
            ImportFromRepositoryCmd.IsEnabled = zeroSelected && !selectionHasProfile && !isRunnable && !isWSDLable;
            // Example: one non-folder entity in a Profile container is selected. Run, Find and
            // Delete become enabled, while Export, Import, Permissions and the three WSDL commands
            // stay disabled.
            DeleteCmd.IsEnabled = atLeastOneSelected && !selectionHasFolder;
            PermissionsCmd.IsEnabled = atLeastOneSelected && !selectionHasFolder && !selectionHasProfile; 
            RunCmd.IsEnabled = isRunnable;
            FindInLeftPaneCmd.IsEnabled = oneSelected;
            TestServiceCmd.IsEnabled = isWSDLable;
            CreateJobWSDLCmd.IsEnabled = isWSDLable;
            // The && short-circuits, so the first element is read only when isWSDLable already
            // confirmed exactly one selection.
            CopyWSDLToCmd.IsEnabled = isWSDLable && GetDMSEntityFromRunnables()[0].IsWSDLCreated ;

        }
        #endregion

        #region Activeable
        /// <summary>
        /// Write-only property. It sets IsActive on seven commands; Export and Import are left as
        /// they are.
        /// </summary>
        public bool IsActive
        {
            set
            {
                DeleteCmd.IsActive = value;
                TestServiceCmd.IsActive = value;
                CreateJobWSDLCmd.IsActive = value;
                CopyWSDLToCmd.IsActive = value;
                RunCmd.IsActive = value;
                FindInLeftPaneCmd.IsActive = value;
                PermissionsCmd.IsActive = value;
            }
        }
        #endregion

        void HandleViewUnloaded(object src, EventArgs e)
        {
        }

        void HandleViewLoaded(object src, EventArgs e)
        {
            // _initLoad makes the service fetch happen only on the first load; later loads just
            // recompute command state.
            if (_initLoad)
            {
                Refresh(null);
                _initLoad = false;
            }
            List<IDMSEntity> previouslySelected = new List<IDMSEntity>();
            foreach (DMSRunnablePM pm in SelectedEntities)
            {
                previouslySelected.Add(pm.Entity);
            }
            UpdateCommands();
        }

        void Refresh(object parm)
        {
            // The IDs are captured before _entities is cleared because the rows are rebuilt as new
            // objects.
            IList<string> previousSelectedEntityIds = new List<string>();
            foreach (DMSRunnablePM pm in SelectedEntities)
            {
                previousSelectedEntityIds.Add(pm.Entity.ID);
            }

            _entities.Clear();
            IList<IDMSEntity> children = null;
            try
            {
                children = _dmsSvc.GetChildren(_dmsEntity);
            }
            catch (InvalidOperationException)
            {
                // swallow and just return an empty list of children because the 
                // entity may be in an invalid state because of a permissions error
            }
            // Covers both a null result from the service and the swallowed exception, so the loop
            // below always has a list.
            if (children == null)
            {
                children = new List<IDMSEntity>();
            }

            try
            {
                // The flag is turned on for the whole load and turned off in the finally block, so
                // it is reset even when a history or count call throws.
                _dmsSvc.SetOnceHistoryFromDMSServer(_dmsEntity, true);

                if (_view.IsRunEnabled)
                {
                    //prime the cache
                    _dmsSvc.GetRunHistory(_dmsEntity, null);
                }
                else if (_dmsEntity.ContainerType != "RealTimeProcessService")
                {
                    // ToList enumerates the returned sequence so its work happens here; the list
                    // itself is discarded. This priming call passes true, while the per-row calls
                    // in UpdateLoadedCount pass false.
                    _dmsSvc.GetLoadedServices(_dmsEntity, true).ToList();
                }

                foreach (IDMSEntity entity in children)
                {
                    DMSRunnablePM pm = new DMSRunnablePM(_iconSvc);
                    pm.Entity = entity;
                    // A new row is re-selected when its ID matches the saved selection, because
                    // the earlier row objects are gone.
                    if (previousSelectedEntityIds.Contains(entity.ID))
                    {
                        _SelectedEntities.Add(pm);
                    }

                    // Batch and Profile containers count running runs, and other containers count
                    // loaded services. RealTimeProcessService containers get neither, so their
                    // rows keep their initial count.
                    if (_view.IsRunEnabled)
                    {
                        UpdateRunCount(pm);
                    }
                    else if (_dmsEntity.ContainerType != "RealTimeProcessService")
                    {
                        UpdateLoadedCount(pm);
                    }

                    _entities.Add(pm);
                }
            }
            finally
            {
                _dmsSvc.SetOnceHistoryFromDMSServer(_dmsEntity, false);
            }
            List<IDMSEntity> nowSelected = new List<IDMSEntity>();
            foreach (DMSRunnablePM pm in SelectedEntities)
            {
                nowSelected.Add(pm.Entity);
            }
            // Command state is recomputed against the rebuilt rows and selection.
            UpdateCommands();
        }

        void UpdateRunCount(DMSRunnablePM pm) 
        {
            // A null history is treated as empty.
            IList<IDMSRunHistory> runHistory = _dmsSvc.GetRunHistory(pm.Entity, null);
            if (runHistory == null)
            {
                runHistory = new List<IDMSRunHistory>();
            }
            foreach (IDMSRunHistory info in runHistory)
            {
                // Only entries still running add to the count. For example, three history entries
                // with two running add 2.
                if (info.IsRunning())
                {
                    pm.RunningCount++;
                }
            }
        }

        void UpdateLoadedCount(DMSRunnablePM pm) 
        {
            // Each loaded service adds one to RunningCount, so the count grows by the number of
            // entries returned.
            IList<IDMSDataServiceInfo> loadedServices = _dmsSvc.GetLoadedServices(pm.Entity, false).ToList();
            if (loadedServices == null)
            {
                loadedServices = new List<IDMSDataServiceInfo>();
            }
            foreach (IDMSDataServiceInfo info in loadedServices)
            {
                pm.RunningCount++;
            }
        }

        #region HandleDefaultAction
        void HandleDefaultAction(object source, DefaultActionEventArgs e)
        {
            // The view must pass a DMSRunnablePM as the item; otherwise runnable is null and
            // reading Entity throws.
            DMSRunnablePM runnable = e.Item as DMSRunnablePM;
            // Publishing the entity asks the tree pane to locate it, which is the default action
            // for a row.
            _aggregator.GetEvent<FindDMSEntityInDMSTreeEvent>().Publish(runnable.Entity);
            UpdateCommands();
        }
        #endregion

        void HandleIncreaseRunCount(IDMSEntity source)
        {
            // The row is matched by reference to the entity object, so an event that carries a
            // different instance for the same entity changes nothing.
            DMSRunnablePM pm = FindEntity(source);
            if (pm != null)
            {
                pm.RunningCount++;
            }
        }

        void HandleDecreaseRunCount(IDMSRunHistory source)
        {
            // Stop events carry run history, so the row is matched by name; only the first row
            // with that name is decremented.
            DMSRunnablePM pm = FindEntityByName(source.Name);
            if (pm != null)
            {
                pm.RunningCount--;
            }
        }

        void HandleEntityDeleted(IDMSEntity source)
        {
            // A deleted entity that is not one of these rows is ignored.
            DMSRunnablePM pm = FindEntity(source);
            if (pm != null)
            {
                _entities.Remove(pm);
            }
        }

        #region FindEntity 
        /// <summary>
        /// Linear scan that returns the first row whose Name equals the given name, or null.
        /// </summary>
        DMSRunnablePM FindEntityByName(String name)
        {
            foreach (DMSRunnablePM pm in _entities)
            {
                if (pm.Name == name)
                {
                    return pm;
                }
            }
            return null;
        }

        /// <summary>
        /// Uses == on an interface type, which is reference equality, and returns the first
        /// matching row or null.
        /// </summary>
        DMSRunnablePM FindEntity(IDMSEntity entity)
        {
            foreach (DMSRunnablePM pm in _entities)
            {
                if (pm.Entity == entity)
                {
                    return pm;
                }
            }
            return null;
        }
        #endregion

        #region ActivationChanged
        /// <summary>
        /// HandleActivationChanged is a callback to handle the ActivationManager activation event.
        /// </summary>
        /// <param name="source">The source explorer tab for the event's registered class</param>
        /// <param name="e">The Event Args</param>
        void HandleActivationChanged(Object source, ActivationChangedEventArgs e)
        {
            // Activation is pushed to the commands first so UpdateCommands recomputes enablement
            // for this tab's commands.
            this.IsActive = e.IsActive;
            UpdateCommands();
        }
        #endregion

        /// <summary>
        /// Builds a new list of the entities behind the selected rows, in selection order; it is
        /// empty when nothing is selected.
        /// </summary>
        IList<IDMSEntity> GetDMSEntityFromRunnables()
        {
            List<IDMSEntity> entities = new List<IDMSEntity>();
            foreach (DMSRunnablePM pm in SelectedEntities)
            {
                entities.Add(pm.Entity);
            }
            return entities;
        }
        #region Fields
        IList<DMSRunnablePM> SelectedEntities
        {
            get
            {
                // Lazy creation means callers never see a null selection, including after the
                // setter stored null.
                if (_SelectedEntities == null)
                {
                    _SelectedEntities = new List<DMSRunnablePM>(0);
                }
                return _SelectedEntities;
            }
            set
            {
                _SelectedEntities = value;
            }
        }
        #endregion

        //IDMSEntityListView
        #region On selection changed
        void HandleSelectionChanged(Object source, SelectionEventArgs e)
        {
            // If the view's items are not a List<DMSRunnablePM>, the cast yields null and the
            // getter then supplies an empty list, so the selection reads as empty.
            SelectedEntities = e.SelectedItems as List<DMSRunnablePM>;
            UpdateCommands();
        }
        #endregion

        #region getHeader
        string getHeader()
        {
            // Known container types get a fixed localized header; any other container shows its
            // own name.
            if (_dmsEntity.ContainerType == DmsConstants.BatchContainerType)
            {
                return Properties.Resources.BatchFolderName;
            }
            if (_dmsEntity.ContainerType == DmsConstants.ProfileContainerType)
            {
                return Properties.Resources.ProfileFolderName;
            }
            if (_dmsEntity.ContainerType == DmsConstants.RealTimeDataContainerType)
            {
                return Properties.Resources.RealTimeDataFolderName;
            }
            if (_dmsEntity.ContainerType == DmsConstants.RealTimeProcessContainerType)
            {
                return Properties.Resources.RealTimeProcessFolderName;
            }
            return _dmsEntity.Name;
        }
        #endregion

        /// <summary>
        /// The View as an item
        /// </summary>
        public object View
        {
            get;
            private set;
        }

        public object Header
        {
            get;
            private set;
        }

        bool disposedNotRun = true;

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing after the first.
            if (disposedNotRun)
            {
                disposedNotRun = false;

                #region unregistered visualCommand
                _commands.Delete.UnregisterCommand(DeleteCmd);
                _commands.Run.UnregisterCommand(RunCmd);
                _commands.TestService.UnregisterCommand(TestServiceCmd);
                _commands.CopyWSDLTo.UnregisterCommand(CopyWSDLToCmd);
                _commands.CreateJobWSDL.UnregisterCommand(CreateJobWSDLCmd);
                _commands.FindInLeftPane.UnregisterCommand(FindInLeftPaneCmd);
                _commands.ImportFromRepositoryToManagementServer.UnregisterCommand(ImportFromRepositoryCmd);
                _commands.Permissions.UnregisterCommand(PermissionsCmd);
                // After the commands are detached, the reference is dropped along with the
                // aggregator below.
                _commands = null;
                #endregion

                // Unsubscribing stops the aggregator from calling back into this presenter after
                // disposal.
                _aggregator.GetEvent<DMSEntityDeletedEvent>().Unsubscribe(HandleEntityDeleted);
                _aggregator.GetEvent<RunStartedEvent>().Unsubscribe(HandleIncreaseRunCount);
                _aggregator.GetEvent<RunStoppedEvent>().Unsubscribe(HandleDecreaseRunCount);

                _aggregator = null;
            }
        }

        #region IEntityDetailsTabPresenter Members
        /// <summary>
        /// IEntityDetailsTabPresenter notifies clients that a property value has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}

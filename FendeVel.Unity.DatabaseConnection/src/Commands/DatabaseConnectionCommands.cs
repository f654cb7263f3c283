/*
 * Builds and manages the commands a database-connection tree offers, and turns each user action
 * into a published event, a native ODBC dialog or a connection-dialog presenter. The constructor
 * creates visual commands with their text and icons, subscribes to connection add, rename, delete
 * and update events, and registers menu commands with the shared ICommands. Setting SelectedItems
 * picks the first entity as SelectedItem, and SetCommands then enables or collapses commands by
 * entity kind and connection type. The event handlers change the tree through RootPM, which
 * SetRootPM must set first; Dispose undoes the subscriptions and registrations.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using FendeVel.Unity.Common.Commands;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Unity;
using FendeVel.Unity.DatabaseConnection.PresentationModels;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using Microsoft.Practices.Composite.Events;
using FendeVel.Unity.Common.Events;
using System.Reflection;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common.PresentationModels.Tree;
using Resources = FendeVel.Unity.Common.Properties.Resources;
using Dbmp = FendeVel.Unity.DatabaseConnection.Properties.Resources;
using FendeVel.Unity.Common.Miscellaneous;

namespace FendeVel.Unity.DatabaseConnection.Commands
{
    /// <summary>
    /// Handles selection-driven and creation commands for database connections, tables and
    /// containers, and keeps the connection tree in step with aggregated connection events.
    /// </summary>
    public class DatabaseConnectionCommands :
        IDatabaseConnectionCommands,
        ISelectionConsumer<IEntity>,
        IRefreshable,
        IDisposable,
        System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Creation commands start visible, while credential, profile and open-table commands start
        /// collapsed until a selection calls SetCommands. Handlers run on the UI thread because
        /// they change tree presentation models.
        /// </summary>
        public DatabaseConnectionCommands(IUnityContainer container, IMessageBoxService msgSvc, IIconService iconSvc, IEventAggregator aggregator, ICommands commands, IDatabaseConnectionService dbService)
        {
            _container = container;
            _msgSvc = msgSvc;
            _iconService = iconSvc;
            _aggregator = aggregator;
            _dbService = dbService;
            _commands = commands;

            // Help is enabled from the start and does not depend on the selection.
            CmdHelp = new VisualCommand(ExecuteHelp, "help");
            CmdHelp.IsEnabled = true;
            CmdLaunchODBC = new VisualCommand(LaunchOdbc,
                                Resources.CommandsNewODBCConnectionText,
                                _iconService.GetActionIcon("DatabaseODBCNew16.png"),
                                Resources.CommandsNewODBCConnectionToolTip);
            CmdLaunchODBC.IsEnabled = true;
            CmdProperties = new VisualCommand(OpenCommand,
                                Resources.CommandsEditItemToolTip,
                                _iconService.GetActionIcon("Properties16.png"),
                                Resources.CommandsEditItemToolTip);
            CmdOpenTable = new VisualCommand(OpenTableCommand,
                Dbmp.Open,
                _iconService.GetActionIcon("Open16.png"),
                Resources.CommandsOpenToolTip);
            CmdExplore = new VisualCommand(ExploreData,
                                Resources.CommandsExploreDataText,
                                _iconService.GetActionIcon("ExplorationNew16.png"),
                                Resources.CommandsExploreDataToolTip);
            CmdNewProfile = new VisualCommand(LaunchNewProfile,
                                Resources.CommandsNewProfileText,
                                _iconService.GetActionIcon("ProfileNew16.png"),
                                Resources.CommandsProfileNewTableToolTip);
            CmdOpenExistingProfile = new VisualCommand(LaunchExistingProfile,
                                Resources.CommandsProfileTableText,
                                _iconService.GetActionIcon("Profile16.png"),
                                Resources.CommandsProfileTableToolTip);
            CmdDelete = new VisualCommand(DeleteItem,
                                Resources.CommandsDeleteText,
                                _iconService.GetActionIcon("Delete16.png"),
                                Resources.CommandsDeleteToolTip);
            CmdFilter = new VisualCommand(Filter,
                               Dbmp.Filter,
                               _iconService.GetActionIcon("Filter16.png"),
                               Resources.CommandsFilterToolTip);
            CmdQueryTable = new VisualCommand(QueryTable,
                               Resources.CommandsQueryTableText,
                               _iconService.GetActionIcon("QueryNew16.png"),
                               Resources.CommandsQueryTableToolTip);
            NewText = Resources.CommandsNewToolTip;
            CmdSaveCredentials = new VisualCommand(SaveCredentials,
                               Resources.CommandsSaveConnectionText,
                               _iconService.GetActionIcon("CredentialsSave16.png"),
                               Resources.CommandsSaveConnectionToolTip);
            CmdClearCredentials = new VisualCommand(ClearCredentials,
                               Resources.CommandsClearConnectionText,
                               _iconService.GetActionIcon("CredentialsClear16.png"),
                               Resources.CommandsClearConnectionToolTip);

            CmdNewDomainOdbcDsnConnection = new VisualCommand(NewDomainOdbcDsn,
                               Resources.ConnNewDomainOdbcDsnMenuText,
                               _iconService.GetActionIcon("DatabaseODBCDomainNew16.png"));
            CmdNewCustomDsnConnection = new VisualCommand(NewCustomDsn,
                               Resources.ConnNewCustomDsnMenuText,
                               _iconService.GetActionIcon("DatabaseTKTSNew16.png"));
            CmdNewGarretraDsnConnection = new VisualCommand(NewGarretraDsn,
                               Resources.ConnNewGarretraDsnMenuText,
                               _iconService.GetActionIcon("DatabaseGARRETRANew16.png"));

            CmdNewDomainOdbcDsnConnection.IsEnabled = true;
            CmdNewCustomDsnConnection.IsEnabled = true;
            CmdNewGarretraDsnConnection.IsEnabled = true;

            // These agent commands reuse the same handlers as the visual creation commands, so
            // menu entries and visual commands open the same dialogs.
            CmdNewDomainOdbcDsnMenuConnection = new AgentCommand(NewDomainOdbcDsn);
            CmdNewCustomDsnMenuConnection = new AgentCommand(NewCustomDsn);
            CmdNewGarretraDsnMenuConnection = new AgentCommand(NewGarretraDsn);
            CmdNewODBCConnection = new AgentCommand(LaunchOdbc);

            CmdNewDomainOdbcDsnConnection.IsEnabled = true;
            CmdNewCustomDsnConnection.IsEnabled = true;
            CmdNewGarretraDsnConnection.IsEnabled = true;

            SetVisibility(CmdNewDomainOdbcDsnConnection, true);
            SetVisibility(CmdNewCustomDsnConnection , true);
            SetVisibility(CmdNewGarretraDsnConnection, true);
            SetVisibility(CmdLaunchODBC, true);

            SetVisibility(CmdSaveCredentials, false);
            SetVisibility(CmdClearCredentials, false);
            SetVisibility(CmdOpenExistingProfile, false);
            SetVisibility(CmdNewProfile, false);
            SetVisibility(CmdOpenTable, false);

            // Each handler returns without doing anything until SetRootPM has supplied a
            // DatabasesRootPM.
            _aggregator.GetEvent<AddConnectionEvent>().Subscribe(
                AddConnectionEventHandler,
                ThreadOption.UIThread);
            _aggregator.GetEvent<RenameConnectionEvent>().Subscribe(
                RenameConnectionEventHandler,
                ThreadOption.UIThread);
            _aggregator.GetEvent<DeleteTreeConnectionEvent>().Subscribe(
                DeleteConnectionEventHandler,
                ThreadOption.UIThread);
            _aggregator.GetEvent<UpdateConnectionEvent>().Subscribe(
                UpdateConnectionEventHandler,
                ThreadOption.UIThread);

            // Registering with the shared composite commands lets global menu entries reach this
            // instance; Dispose unregisters the same four commands.
            _commands.NewDomainOdbcDsnConnection.RegisterCommand(CmdNewDomainOdbcDsnMenuConnection);
            _commands.NewCustomDsnConnection.RegisterCommand(CmdNewCustomDsnMenuConnection);
            _commands.NewGarretraDsnConnection.RegisterCommand(CmdNewGarretraDsnMenuConnection);
            _commands.NewODBCConnectionHome.RegisterCommand(CmdNewODBCConnection);
        }

        /// <summary>
        /// Uses an "as" cast, so passing anything other than a DatabasesRootPM leaves RootPM null
        /// and every tree event handler does nothing.
        /// </summary>
        public void SetRootPM(object rootpm)
        {
            RootPM = rootpm as DatabasesRootPM;
        }


        #region Events

        /// <summary>
        /// Adds the event's entity to the tree under the root model.
        /// </summary>
        public void AddConnectionEventHandler(IConnectionEventInfo info)
        {
            if (RootPM == null)
            {
                return;
            }

            RootPM.AddDatabaseItem(info.Entity);
        }

        public void DeleteConnectionEventHandler(IConnectionEventInfo info)
        {
            if (RootPM == null)
            {
                return;
            }

            // After the node is removed, the root connection's PathURI is published through
            // FindInDataEvent, provided the root model still holds an entity.
            RootPM.DeleteDatabaseItem(info);

            if (RootPM != null && RootPM.Entity != null)
            {
                _aggregator.GetEvent<FindInDataEvent>().Publish((RootPM.Entity as IDatabaseConnection).PathURI);
            }            
        }

        /// <summary>
        /// The saved filter is removed under the old DSN before the tree item is renamed, so no
        /// filter remains under the previous name. FindInDataEvent then gets the new path.
        /// </summary>
        public void RenameConnectionEventHandler(IConnectionEventInfo info)
        {
            if (RootPM == null)
            {
                return;
            }

            IDatabaseConnection dbConn = (info.Entity as IDatabaseConnection);
            if (dbConn != null)
            {
                _dbService.DeleteFilter(dbConn, info.OldPathURI.DSN);
            }

            RootPM.RenameDatabaseItem(info);
            _aggregator.GetEvent<FindInDataEvent>().Publish(info.NewPathURI);
        }

        public void UpdateConnectionEventHandler(IConnectionEventInfo info)
        {
            if (RootPM == null)
            {
                return;
            }

            // Update events for a path that has no tree node are ignored.
            ITreeViewItemPM node = RootPM.FindUriItem(info);

            if (node == null)
            {
                return;
            }

            RootPM.UpdateDatabaseItem(node, info.NewPathURI, info.Entity, false, false);
            _aggregator.GetEvent<FindInDataEvent>().Publish(info.NewPathURI);
        }

        /// <summary>
        /// Set through SetRootPM; every tree event handler and both credential commands need it to
        /// be non-null.
        /// </summary>
        public DatabasesRootPM RootPM { get; set; }

        #endregion Events

        /// <summary>
        /// Runs only with a root model and a selection. Only when the service reports success is
        /// the connection marked "yes", refreshed in the tree and republished, and SetCommands
        /// re-runs so Save collapses and Clear becomes enabled.
        /// </summary>
        private void SaveCredentials()
        {
            if (RootPM == null)
            {
                return;
            }
            if (this.SelectedItem != null)
            {
                IDatabaseConnection conn = this.SelectedItem as IDatabaseConnection;
                if (this.SaveConnectionFromEntity(conn))
                {
                    conn.SavedCredentials = "yes";
                    RootPM.UpdateDatabaseItem(conn.PathURI, conn, true, true);
                    SetCommands(_selectedItem);

                    _aggregator.GetEvent<DatabaseConnectionsRefreshEvent>().Publish(conn);
                }
            }
        }

        /// <summary>
        /// Removes the stored credentials by connection name and type name, then marks the
        /// connection "no" whatever DeleteConnection returns. SetCommands then swaps which
        /// credential command is enabled.
        /// </summary>
        private void ClearCredentials()
        {
            if (RootPM == null)
            {
                return;
            }
            if (this.SelectedItem != null)
            {
                IDatabaseConnection conn = this.SelectedItem as IDatabaseConnection;
                this.DeleteConnection(conn.Name, conn.DbConnectionDetailColType.ToString());
                conn.SavedCredentials = "no";
                RootPM.UpdateDatabaseItem(conn.PathURI, conn, true, true);
                SetCommands(_selectedItem);
            }
        }

        #region Methods

        

        /// <summary>
        /// Collapsed, not Hidden, so a hidden command also gives up its layout space.
        /// </summary>
        private void SetVisibility(VisualCommand command, bool isVisible)
        {
            Visibility v = Visibility.Visible;
            if (!isVisible)
                v = Visibility.Collapsed;
            command.Visibility = v;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// The command properties below are bound by the view; Dispose sets each one to null.
        /// </summary>
        public VisualCommand CmdHelp
        {
            get;
            set;
        }

        public VisualCommand CmdExpand
        {
            get;
            set;
        }

        public VisualCommand CmdCollapse
        {
            get;
            set;
        }

        public VisualCommand CmdLaunchODBC
        {
            get;
            set;
        }

        public VisualCommand CmdProperties
        {
            get;
            set;
        }

        public VisualCommand CmdOpenTable
        {
            get;
            set;
        }

        public VisualCommand CmdExplore
        {
            get;
            set;
        }

        public VisualCommand CmdNewProfile
        {
            get;
            set;
        }

        public VisualCommand CmdDelete
        {
            get;
            set;
        }

        public VisualCommand CmdSaveCredentials
        {
            get;
            set;
        }

        public VisualCommand CmdClearCredentials
        {
            get;
            set;
        }

        public VisualCommand CmdFilter
        {
            get;
            set;
        }

        public VisualCommand CmdQueryTable
        {
            get;
            set;
        }

        public ICommands Commands
        {
            get;
            set;
        }
        public VisualCommand CmdOpenExistingProfile
        {
            get;
            set;
        }

        /// <summary>
        /// Tooltip text for the "new" action, set once in the constructor.
        /// </summary>
        public string NewText
        {
            get;
            set;
        }

        public VisualCommand CmdNewDomainOdbcDsnConnection
        {
            get;
            set;
        }

        public VisualCommand CmdNewCustomDsnConnection
        {
            get;
            set;
        }

        public VisualCommand CmdNewGarretraDsnConnection
        {
            get;
            set;
        }

        /// <summary>
        /// Menu-side commands registered with ICommands in the constructor and unregistered in
        /// Dispose.
        /// </summary>
        public AgentCommand CmdNewDomainOdbcDsnMenuConnection
        {
            get;
            set;
        }

        public AgentCommand CmdNewCustomDsnMenuConnection
        {
            get;
            set;
        }

        public AgentCommand CmdNewGarretraDsnMenuConnection
        {
            get;
            set;
        }

        public AgentCommand CmdNewODBCConnection
        {
            get;
            set;
        }
        #endregion Methods

        #region Commands

        /// <summary>
        /// Opens the table-view help page when the first selected entity has Type "Table", and the
        /// general data page otherwise, including when nothing is selected.
        /// </summary>
        private void ExecuteHelp()
        {
            var presenter = _container.Resolve<FendeVel.Framework.Views.Help.IHelpPresenter>();
            presenter.Book = FendeVel.Framework.Views.Help.HelpBooks.MainHelpBook;
            if (SelectedItem != null && SelectedItem.Type.Equals("Table"))
                presenter.File = "dfU_TableView.html";
            else
                presenter.File = "dfU_RiserData.html";
            presenter.Show();
        }

        /// <summary>
        /// Works only on connections. Connections of type Data do nothing, SQLServerLib connections
        /// open the ODBC administrator, and every other type publishes OpenDatabaseConnectionEvent.
        /// Types are compared by their enum names.
        /// </summary>
        private void OpenCommand()
        {
            IDatabaseConnection item = this.SelectedItem as IDatabaseConnection;
            if (item == null)
                return;

            if (!item.DbConnectionDetailColType.ToString().Equals(
                DatabaseConnectionDetailTypes.Data.ToString()))
            {
                if (item.DbConnectionDetailColType.ToString().Equals(
                    DatabaseConnectionDetailTypes.SQLServerLib.ToString()))
                {
                    // Launch ODBC if it's a sql library type
                    LaunchOdbc();
                }
                else
                {
                    _aggregator.GetEvent<OpenDatabaseConnectionEvent>().Publish(this.SelectedItem);
                }
            }
        }

        /// <summary>
        /// Non-table selections are ignored; a table is published for opening as an entity.
        /// </summary>
        private void OpenTableCommand()
        {
            if (this.SelectedItem != null)
            {
                if (this.SelectedItem is ITable)
                {
                    var item = this.SelectedItem as ITable;
                    _aggregator.GetEvent<OpenEntityEvent>().Publish(item);
                }
            }
        }

        /// <summary>
        /// Subscribers to FilterConnectionEvent get the first selected entity.
        /// </summary>
        private void Filter()
        {
            if (this.SelectedItem != null)
            {
                _aggregator.GetEvent<FilterConnectionEvent>().Publish(this.SelectedItem);
            }
        }

        /// <summary>
        /// Requests a new query entity built from the selection; for a selected "Orders" the
        /// default name becomes "Orders Query".
        /// </summary>
        private void QueryTable()
        {
            if (this.SelectedItem != null)
            {
                var cea = new FendeVel.Unity.Common.Events.CreateInitializedEntityEventArgs
                {
                    Type = "XMLSQLQuery",
                    Data = this.SelectedItem,
                    DefaultName = this.SelectedItem.Name + " Query"
                };
                _aggregator.GetEvent<CreateInitializedEntityEvent>().Publish(cea);
            }
        }

        /// <summary>
        /// Any exception from the service is shown in a message box and turned into a false result,
        /// so callers see a failed save.
        /// </summary>
        public bool SaveConnectionFromEntity(IEntity db)
        {
            bool success = false;
            try
            {
                success = _dbService.SaveConnectionFromEntity(db);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Resources.SavedCredentials\n" + ex.Message, "Resources.SavedCredentials",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            return success;
        }

        /// <summary>
        /// Passes the DSN name and the type name straight to the service and returns its result.
        /// </summary>
        public bool DeleteConnection(string dsnName, string type)
        {
            return _dbService.DeleteSavedConnection(dsnName, type);
        }

        private void NewTable_Template()
        {
        }

        /// <summary>
        /// Parents the ODBC administrator to Owner, or to the application's main window when no
        /// owner is set. The native dialog needs a window handle, which WindowInteropHelper
        /// supplies.
        /// </summary>
        private void LaunchOdbc()
        {
            Window owner = null;
            owner = this.Owner;
            if (owner == null)
            {
                owner = Application.Current.MainWindow;
            }

            IntPtr hwndWindow = new WindowInteropHelper(owner).Handle;
            ManageDatasources(hwndWindow);
        }

        /// <summary>
        /// Returns the native call's result; LaunchOdbc does not look at it.
        /// </summary>
        public bool ManageDatasources(IntPtr hwnd)
        {
            return SQLManageDataSources(hwnd);
        }

        /// <summary>
        /// SQLManageDataSources from the ODBC installer library shows the ODBC Data Source
        /// Administrator dialog owned by the given window.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("ODBCCP32.dll", EntryPoint = "SQLManageDataSources",
            ExactSpelling = false, SetLastError = false)]
        private static extern bool SQLManageDataSources(IntPtr hwnd);

        /// <summary>
        /// The confirmation is asked before the selection is checked. With no selected connection
        /// the answer has no effect.
        /// </summary>
        private void DeleteItem()
        {
            MessageBoxResult result = MessageBox.Show(
                Dbmp.DatabaseConnectionsConfirmDelete,
                Dbmp.DatabaseConnectionsConfirmDeleteTitle,
                MessageBoxButton.YesNo);

            IDatabaseConnection info = this.SelectedItem as IDatabaseConnection;
            if (info == null)
            {
                return;
            }

            if (result.Equals(MessageBoxResult.Yes))
            {
                // SQLServerLib connections are not deleted here; LaunchODBCEvent is published for
                // them instead.
                if (info.DbConnectionDetailColType.ToString() != DatabaseConnectionDetailTypes.SQLServerLib.ToString())
                {
                    // With more than one entity selected the whole selection is published;
                    // otherwise the single connection is wrapped in a list, so subscribers always
                    // get an IList.
                    if (SelectedItems != null && SelectedItems.Count > 1)
                    {
                        _aggregator.GetEvent<DeleteConnectionEvent>()
                                           .Publish(this.SelectedItems);
                    }
                    else
                    {
                        System.Collections.IList items = new List<object>();
                        items.Add(info);
                        _aggregator.GetEvent<DeleteConnectionEvent>()
                                           .Publish(items);
                    }
                }
                else
                {
                    _aggregator.GetEvent<LaunchODBCEvent>().Publish(this.SelectedItem);
                }
            }
        }

        /// <summary>
        /// Branches on the kind of the first selected entity. Each branch builds a list, with
        /// federation items replaced by their enhanced versions, and publishes a "DataExploration"
        /// creation request named after the first item.
        /// </summary>
        private void ExploreData()
        {
            if (SelectedItem == null)
                return;

            if (SelectedItem is ITable)
            {
                IList<ITable> items = new List<ITable>();
                // The loop casts every selected item to ITable, so the selection is expected to
                // hold tables only.
                foreach (ITable item in SelectedItems)
                {
                    if (_dbService.IsFederationTable(item))
                    {
                        // The enhanced result is added here, as in LaunchNewProfile.
                        items.Add(_dbService.EnhanceFederationDsnTable(item));
                    }
                    else
                    {
                        items.Add(item);
                    }
                }

                if (items.Count > 0)
                {
                    var cea = new FendeVel.Unity.Common.Events.CreateInitializedEntityEventArgs
                    {
                        Type = "DataExploration",
                        Data = items,
                        DefaultName = this.SelectedItem.Name + " DataExploration"
                    };
                    _aggregator.GetEvent<CreateInitializedEntityEvent>().Publish(cea);
                }
            }
            else if (SelectedItem is IDatabaseConnection)
            {
                // Only the first selected connection is explored, even when more are selected.
                IList<IDatabaseConnection> items = new List<IDatabaseConnection>();

                IDatabaseConnection conn = this.SelectedItem as IDatabaseConnection;
                if (conn != null)
                {
                    items.Add(conn);
                }

                if (items.Count > 0)
                {
                    var cea = new FendeVel.Unity.Common.Events.CreateInitializedEntityEventArgs
                    {
                        Type = "DataExploration",
                        Data = items,
                        DefaultName = this.SelectedItem.Name + " DataExploration"
                    };
                    _aggregator.GetEvent<CreateInitializedEntityEvent>().Publish(cea);
                }
            }
            else if (SelectedItem is IDatabaseContainer)
            {
                IList<IDatabaseContainer> items = new List<IDatabaseContainer>();
                // Items that are not containers are skipped; federation containers are enhanced
                // through the service.
                foreach (object item in SelectedItems)
                {
                    if (item is IDatabaseContainer)
                    {
                        if (_dbService.IsFederationContainer(item as IDatabaseContainer))
                            items.Add(_dbService.EnhanceFederationObject(item as IDatabaseContainer));
                        else
                            items.Add(item as IDatabaseContainer);
                    }
                }

                // Falls back to the first selected entity when the loop collected nothing.
                if (items.Count == 0)
                {
                    IDatabaseContainer conn = this.SelectedItem as IDatabaseContainer;
                    if (conn != null)
                    {
                        if (_dbService.IsFederationContainer(conn))
                            items.Add(_dbService.EnhanceFederationObject(conn));
                        else
                            items.Add(conn);
                    }
                }

                if (items.Count > 0)
                {
                    var cea = new FendeVel.Unity.Common.Events.CreateInitializedEntityEventArgs
                    {
                        Type = "DataExploration",
                        Data = items,
                        DefaultName = this.SelectedItem.Name + " DataExploration"
                    };
                    _aggregator.GetEvent<CreateInitializedEntityEvent>().Publish(cea);
                }
            }
        }

        /// <summary>
        /// Enabled only for tables by SetCommands. Builds the same enhanced table list as
        /// ExploreData and requests a "ProfileJob" entity; selecting "Orders" gives the default
        /// name "Orders Profile".
        /// </summary>
        private void LaunchNewProfile()
        {
            if (this.SelectedItem != null && this.SelectedItem is ITable)
            {
                IList<ITable> items = new List<ITable>();
                foreach (ITable item in SelectedItems)
                {
                    if (_dbService.IsFederationTable(item))
                    {
                        items.Add(_dbService.EnhanceFederationDsnTable(item));
                    }
                    else
                    {
                        items.Add(item);
                    }
                }

                if (items.Count > 0)
                {
                    var cea = new FendeVel.Unity.Common.Events.CreateInitializedEntityEventArgs
                    {
                        Type = "ProfileJob",
                        Data = items,
                        DefaultName = this.SelectedItem.Name + " Profile"
                    };
                    _aggregator.GetEvent<CreateInitializedEntityEvent>().Publish(cea);
                }
            }
        }

        /// <summary>
        /// Opens the latest profile report of the first selected table. The table service is
        /// resolved from the container each time, and when no report is found the method returns
        /// without publishing.
        /// </summary>
        private void LaunchExistingProfile()
        {
            if (this.SelectedItem != null && this.SelectedItem is ITable)
            {
                var item = this.SelectedItem as ITable;
                Repository.PathURL target;
                ITableService tblSvc = ((IDatabaseConnectionService)_container.Resolve<IDatabaseConnectionService>()).getTableService();
                if (!tblSvc.GetMostRecentProfileReport(item, out target))
                    return;

                var cea = new FendeVel.Unity.Common.Events.OpenAndInitializeEntityEventArgs
                {
                    Type = "ProfileJob",
                    Data = item,
                    EntityURL = target
                };
                _aggregator.GetEvent<OpenAndInitializeEntityEvent>().Publish(cea);
            }
        }

        /// <summary>
        /// Asks for data hub configuration only when something is selected.
        /// </summary>
        private void ConfigureHub()
        {
            if (SelectedItem != null)
            {
                _aggregator.GetEvent<ConfigureDataHubEvent>().Publish(true);
            }
        }

        /// <summary>
        /// Every creation path passes isNew true, so the dialog always starts with an empty
        /// connection.
        /// </summary>
        private void NewCustomDsn()
        {
            ShowCustomDsnDialog(true, null, null, null, null);
        }

        /// <summary>
        /// When isNew is false, the presenter is cast to IConnectionDsnPresenter and filled with
        /// the given values before it is shown. Dispose runs as soon as Show returns, so each
        /// presenter serves one display only.
        /// </summary>
        private void ShowCustomDsnDialog(bool isNew,
            string dsnName, string description, string connString,
            string domain)
        {
            var presenter = _container.Resolve<ICustomDsnPresenter>();
            if (!isNew)
            {
                (presenter as IConnectionDsnPresenter).SetConnection(
                    dsnName,
                    null,
                    false,
                    description,
                    connString,
                    domain);
            }
            else
            {
                presenter.SetNewConnection();
            }

            presenter.Show();
            presenter.Dispose();
        }

        /// <summary>
        /// Opens the Garretra DSN dialog for a new connection.
        /// </summary>
        private void NewGarretraDsn()
        {
            ShowGarretraDsnDialog(true, null, null, null, null);
        }

        /// <summary>
        /// Follows the same resolve, fill-or-new, show and dispose sequence as ShowCustomDsnDialog,
        /// using IGarretraDsnPresenter.
        /// </summary>
        private void ShowGarretraDsnDialog(bool isNew,
            string dsnName, string description, string connString,
            string domain)
        {
            var presenter = _container.Resolve<IGarretraDsnPresenter>();
            if (!isNew)
            {
                (presenter as IConnectionDsnPresenter).SetConnection(
                    dsnName,
                    null,
                    false,
                    description,
                    connString,
                    domain);
            }
            else
            {
                presenter.SetNewConnection();
            }

            presenter.Show();
            presenter.Dispose();
        }

        /// <summary>
        /// Opens the domain ODBC DSN dialog for a new connection.
        /// </summary>
        private void NewDomainOdbcDsn()
        {
            ShowDomainOdbcDsnDialog(true, null, null, null, null);
        }

        /// <summary>
        /// Follows the same sequence with IDomainOdbcDsnPresenter.
        /// </summary>
        private void ShowDomainOdbcDsnDialog(bool isNew,
            string dsnName, string description, string connString,
            string domain)
        {
            var presenter = _container.Resolve<IDomainOdbcDsnPresenter>();
            if (!isNew)
            {
                (presenter as IConnectionDsnPresenter).SetConnection(
                    dsnName,
                    null,
                    false,
                    description,
                    connString,
                    domain);
            }
            else
            {
                presenter.SetNewConnection();
            }

            presenter.Show();
            presenter.Dispose();
        }
        #endregion Commands

        #region ISelectionConsumer Implementation

        /// <summary>
        /// The selection list is shared with the view, and SelectedItem is always its first entry.
        /// </summary>
        public List<IEntity> SelectedItems
        {
            get
            {
                return _selectedItems;
            }
            set
            {
                _selectedItems = value;
                // A null or empty selection clears SelectedItem and collapses every
                // selection-dependent command.
                if (_selectedItems == null || _selectedItems.Count == 0)
                {
                    SelectedItem = null;
                    SetCommandsEnabledBool(false);
                    return;
                }
                // SetCommands runs only when this first item differs from the previous one. A new
                // multi-selection with the same first item therefore keeps the current command
                // states.
                SelectedItem = _selectedItems[0];
            }
        }

        /// <summary>
        /// The getter reads the list's first entry, while the setter stores _selectedItem, the
        /// field SetCommands branches on.
        /// </summary>
        public IEntity SelectedItem
        {
            get
            {
                if (SelectedItems != null && SelectedItems.Count > 0) return SelectedItems[0];
                else return null;
            }

            set
            {
                // Reference equality check; setting the same entity again does not re-evaluate the
                // commands.
                if (_selectedItem == value)
                {
                    return;
                }
                _selectedItem = value;
                // Setting null only records it; SelectedItems collapses the commands itself in
                // that case.
                if (_selectedItem != null)
                {
                    SetCommands(_selectedItem);
                }
            }
        }

        /// <summary>
        /// Write-only; passes the active state on to every visual and agent command and keeps a
        /// copy in _isActive.
        /// </summary>
        public bool IsActive
        {
            set
            {
                this.CmdHelp.IsActive = value;
                this.CmdLaunchODBC.IsActive = value;
                this.CmdProperties.IsActive = value;
                this.CmdOpenTable.IsActive = value;
                this.CmdExplore.IsActive = value;
                this.CmdNewProfile.IsActive = value;
                this.CmdOpenExistingProfile.IsActive = value;
                this.CmdDelete.IsActive = value;
                this.CmdFilter.IsActive = value;
                this.CmdQueryTable.IsActive = value;
                this.CmdSaveCredentials.IsActive = value;
                this.CmdClearCredentials.IsActive = value;
                this.CmdNewDomainOdbcDsnConnection.IsActive = value;
                this.CmdNewCustomDsnConnection.IsActive = value;
                this.CmdNewGarretraDsnConnection.IsActive = value;
                this.CmdNewDomainOdbcDsnMenuConnection.IsActive = value;
                this.CmdNewCustomDsnMenuConnection.IsActive = value;
                this.CmdNewGarretraDsnMenuConnection.IsActive = value;
                this.CmdNewODBCConnection.IsActive = value;

                _isActive = value;
            }
        }

        #endregion

        #region IRefreshable Implementation
        /// <summary>
        /// Does no refreshing and always returns false.
        /// </summary>
        public bool Refresh(params object[] refreshParams)
        {
            return false;
        }
        #endregion

        #region IDisposable Implementation
        /// <summary>
        /// Passing a new delegate for the same instance method matches the subscription made in the
        /// constructor, so these calls remove it. Afterwards the aggregator, command and service
        /// references are null, and the instance is not used again.
        /// </summary>
        public void Dispose()
        {
            if (_selectedItems != null)
            {
                _selectedItems = null;
            }

            if (_aggregator != null)
            {
                _aggregator.GetEvent<AddConnectionEvent>().Unsubscribe(
                               new Action<IConnectionEventInfo>(AddConnectionEventHandler));
                _aggregator.GetEvent<RenameConnectionEvent>().Unsubscribe(
                               new Action<IConnectionEventInfo>(RenameConnectionEventHandler));
                _aggregator.GetEvent<DeleteTreeConnectionEvent>().Unsubscribe(
                               new Action<IConnectionEventInfo>(DeleteConnectionEventHandler));
                _aggregator.GetEvent<UpdateConnectionEvent>().Unsubscribe(
                               new Action<IConnectionEventInfo>(UpdateConnectionEventHandler));
                _aggregator = null;
            }

            if (_commands != null)
            {
                _commands.NewDomainOdbcDsnConnection.UnregisterCommand(CmdNewDomainOdbcDsnMenuConnection);
                _commands.NewCustomDsnConnection.UnregisterCommand(CmdNewCustomDsnMenuConnection);
                _commands.NewGarretraDsnConnection.UnregisterCommand(CmdNewGarretraDsnMenuConnection);
                _commands.NewODBCConnectionHome.UnregisterCommand(CmdNewODBCConnection);
                _commands = null;
            }

            CmdNewDomainOdbcDsnMenuConnection = null;
            CmdNewCustomDsnMenuConnection = null;
            CmdNewGarretraDsnMenuConnection = null;
            CmdNewODBCConnection = null;

            CmdHelp = null;
            CmdLaunchODBC = null;
            CmdProperties = null;
            CmdOpenTable = null;
            CmdExplore = null;
            CmdNewProfile = null;
            CmdOpenExistingProfile = null;
            CmdDelete = null;
            CmdFilter = null;
            CmdQueryTable = null;
            CmdSaveCredentials = null;
            CmdClearCredentials = null;
            CmdNewDomainOdbcDsnConnection = null;
            CmdNewCustomDsnConnection = null;
            CmdNewGarretraDsnConnection = null;

            _container = null;
            _iconService = null;
            _msgSvc = null;
            _dbService = null;
        }
        #endregion

        #region IWindowOwner Implementation
        /// <summary>
        /// The owner window in the UI tree to which this
        /// DatabaseConnectionCommands item belongs for modality
        /// </summary>
        public Window Owner
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Recomputes command states from scratch. Everything is disabled and collapsed first, then
        /// the branch for the stored _selectedItem enables commands; the value argument only
        /// decides the early return. Example: a single profiled table that is not a federation
        /// object ends with Query, Open, Explore, New Profile and Open Existing Profile enabled.
        /// </summary>
        private void SetCommands(IEntity value)
        {
            IEntity savedEntity = _selectedItem;
            SetCommandsEnabledBool(false);
            SetVisibility(CmdOpenTable, false);

            if (value == null)
                return;

            // Containers get only Explore.
            if (savedEntity is IDatabaseContainer)
            {
                SetEnabled(CmdExplore, true);
            }
            else if (savedEntity is ITable)
            {
                SetEnabled(CmdQueryTable, true);
                SetEnabled(CmdOpenTable, true);
                SetVisibility(CmdOpenTable, true);

                // Both branches enable Explore and New Profile. Only the non-federation branch can
                // enable Open Existing Profile, and only when exactly one entity is selected and
                // it has been profiled.
                if (isFedServerObject(savedEntity))
                {
                    SetEnabled(CmdExplore, true);
                    SetEnabled(CmdNewProfile, true);
                }
                else
                {
                    SetEnabled(CmdExplore, true);
                    SetEnabled(CmdNewProfile, true);

                    if (SelectedItems.Count == 1)
                    {
                        if ((savedEntity as ITable).TableProfiled)
                            SetEnabled(CmdOpenExistingProfile, true);
                        else
                            SetEnabled(CmdOpenExistingProfile, false);
                    }
                }
            }
            else
            {
                // Any entity that is neither a container nor a table is treated as an
                // IDatabaseConnection from here on.
                if (_selectedItem == null)
                    return;
                
                var type = (_selectedItem as IDatabaseConnection).DbConnectionDetailColType;
                // Data connections keep every command disabled.
                if (type.ToString().Equals(DatabaseConnectionDetailTypes.Data.ToString()))
                {
                    return;
                }

                var item = SelectedItem as IDatabaseConnection;
                type = item.DbConnectionDetailColType;
                // SAP_Plus returns right after Filter is enabled, so Properties, Delete and the
                // credential commands stay collapsed.
                if (type.Equals(DatabaseConnectionDetailTypes.SAP_Plus))
                {
                    SetEnabled(CmdFilter, true);
                    return;
                }
                else if (type.Equals(DatabaseConnectionDetailTypes.RiserDBServer))
                {
                    // RiserDBServer keeps Filter and Explore collapsed but still reaches
                    // Properties below. It is also excluded from Delete, so a RiserDBServer
                    // connection ends with Properties alone.
                    SetEnabled(CmdFilter, false);
                    SetEnabled(CmdExplore, false);
                }
                else if (type.Equals(DatabaseConnectionDetailTypes.SAP))
                {
                    SetEnabled(CmdExplore, true);
                    SetEnabled(CmdFilter, true);
                }
                else if (isFedServerObject(savedEntity))
                {
                    SetEnabled(CmdExplore, true);
                    SetEnabled(CmdFilter, true);
                }
                else
                {
                    SetEnabled(CmdExplore, true);
                    SetEnabled(CmdFilter, true);
                }

                SetEnabled(CmdProperties, true);

                type = item.DbConnectionDetailColType;
                // SQLServerLib connections get the credential pair in place of Delete: Clear when
                // SavedCredentials is "yes", Save otherwise.
                if (type.Equals(DatabaseConnectionDetailTypes.SQLServerLib))
                {
                    if (item.SavedCredentials.Equals("yes"))
                    {
                        SetCredentialsEnabled(CmdClearCredentials, true);
                        SetCredentialsEnabled(CmdSaveCredentials, false);
                    }
                    else
                    {
                        SetCredentialsEnabled(CmdSaveCredentials, true);
                        SetCredentialsEnabled(CmdClearCredentials, false);
                    }
                }
                else
                {
                    if (item.DbConnectionDetailColType != DatabaseConnectionDetailTypes.RiserDBServer)
                    {
                        SetEnabled(CmdDelete, true);
                    }
                }

                // Domain-capable connections with an empty or null Domain also get the credential
                // pair, based on the same "yes" check.
                if (item.IsDomainSupported)
                {
                    string d = item.Domain;
                    if (d == null || d.Length == 0)
                    {
                        if (item.SavedCredentials.Equals("yes"))
                        {
                            SetCredentialsEnabled(CmdClearCredentials, true);
                            SetCredentialsEnabled(CmdSaveCredentials, false);
                        }
                        else
                        {
                            SetCredentialsEnabled(CmdSaveCredentials, true);
                            SetCredentialsEnabled(CmdClearCredentials, false);
                        }
                    }
                }

                // The DAC type is checked separately: SapBwHana with Description exactly "SAP"
                // gets the credential pair as well.
                type = item.DbDACType;
                if (type.Equals(DatabaseConnectionDetailTypes.SapBwHana)
                    && String.Equals(item.Description, "SAP"))
                {
                    if (item.SavedCredentials.Equals("yes"))
                    {
                        SetCredentialsEnabled(CmdClearCredentials, true);
                        SetCredentialsEnabled(CmdSaveCredentials, false);
                    }
                    else
                    {
                        SetCredentialsEnabled(CmdSaveCredentials, true);
                        SetCredentialsEnabled(CmdClearCredentials, false);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the command visible even when disabled, so both credential buttons stay on screen
        /// and one of them is greyed out.
        /// </summary>
        private void SetCredentialsEnabled(VisualCommand vcmd, bool enabled)
        {
            vcmd.IsEnabled = enabled;
            vcmd.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Ties visibility to the enabled state: an enabled command is shown and a disabled one is
        /// collapsed.
        /// </summary>
        private void SetEnabled(VisualCommand vcmd, bool enabled)
        {
            vcmd.IsEnabled = enabled;
            if (enabled)
                vcmd.Visibility = Visibility.Visible;
            else
                vcmd.Visibility = Visibility.Collapsed; 
        }

        /// <summary>
        /// Applies one state to every selection-dependent command. The creation commands and Help
        /// are left untouched.
        /// </summary>
        private void SetCommandsEnabledBool(bool enabled)
        {
            this.SetEnabled(CmdProperties, enabled);
            this.SetEnabled(CmdOpenTable, enabled);
            this.SetEnabled(CmdFilter, enabled);
            this.SetEnabled(CmdDelete, enabled);
            this.SetEnabled(CmdSaveCredentials, enabled);
            this.SetEnabled(CmdClearCredentials, enabled);
            this.SetEnabled(CmdQueryTable, enabled);
            this.SetEnabled(CmdExplore, enabled);
            this.SetEnabled(CmdOpenExistingProfile, enabled);
            this.SetEnabled(CmdNewProfile, enabled);
        }

        /// <summary>
        /// Returns true for data hub DSN objects, containers whose DBase is one, tables whose
        /// database is RiserDBServer or SAP_Plus, and any object of another kind. For connections
        /// it returns false only for the six listed types; a DSN_File connection gives false, a
        /// RiserDBServer connection gives true.
        /// </summary>
        private bool isFedServerObject(object item)
        {
            // Databases & Federation Server
            if (item is IDataHubDsnConnectionObject)
                return true;

            if (item is IDatabaseContainer)
            {
                var container = item as IDatabaseContainer;
                if (container.DBase is IDataHubDsnConnectionObject)
                    return true;
                else
                    return false;
            }
            else if (item is ITable)
            {
                var tbl = item as ITable;
                if (tbl.Database.DbConnectionDetailColType == DatabaseConnectionDetailTypes.RiserDBServer ||
                    tbl.Database.DbConnectionDetailColType == DatabaseConnectionDetailTypes.SAP_Plus)
                {
                    return true;
                }
                else
                    return false;
            }
            else if (item is IDatabaseConnection)
            {
                var dbConn = item as IDatabaseConnection;
                if (dbConn.DbConnectionDetailColType == DatabaseConnectionDetailTypes.SQLServerLib ||
                    dbConn.DbConnectionDetailColType == DatabaseConnectionDetailTypes.IDatabaseLib ||
                    dbConn.DbConnectionDetailColType == DatabaseConnectionDetailTypes.SapBwHana ||
                    dbConn.DbConnectionDetailColType == DatabaseConnectionDetailTypes.DSN_File ||
                    dbConn.DbConnectionDetailColType == DatabaseConnectionDetailTypes.SAP_FILE ||
                    dbConn.DbConnectionDetailColType == DatabaseConnectionDetailTypes.SQLCustom)
                {
                    return false;
                }                
            }
            return true;
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// What happens when we change notify clients of our change
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        #endregion

        /// <summary>
        /// Dependencies passed to the constructor; Dispose sets them to null.
        /// </summary>
        private IUnityContainer _container;
        private IIconService _iconService;
        private IMessageBoxService _msgSvc;
        private IEventAggregator _aggregator;
        private IDatabaseConnectionService _dbService;
        private ICommands _commands;
        /// <summary>
        /// Backing list for SelectedItems; Dispose clears it.
        /// </summary>
        private List<IEntity> _selectedItems = null;
        /// <summary>
        /// The entity that SetCommands and the credential commands act on, set through the
        /// SelectedItem setter.
        /// </summary>
        private IEntity _selectedItem = null;
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        private bool _isActive = false;
    }
}

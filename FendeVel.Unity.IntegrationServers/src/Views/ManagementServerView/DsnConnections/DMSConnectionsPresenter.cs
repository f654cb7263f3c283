/*
 * Lists the data-source connections stored on a management server and lets the user create, edit
 * and delete them. The constructor resolves the view, database service and commands from the Unity
 * container, hooks the view's selection, load and activation events, and builds six toolbar
 * commands. A selection enables Edit and Delete, and activation changes show or hide the commands.
 * Each create or edit path resolves a fresh dialog presenter; when Show returns true the view
 * reloads ConnectionsItems. Edit first downloads the connection file to the temp folder and picks
 * the dialog from the connection type read out of that file.
 */
namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView.DsnConnections {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.ComponentModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using System.Windows.Shapes;

    using Microsoft.Practices.Unity;

    using FendeVel.Unity.Common;
    using FendeVel.Unity.Common.Commands;
    using FendeVel.Unity.Common.Miscellaneous;
    using FendeVel.Unity.Common.Objects;
    using FendeVel.Unity.Common.Services;
    using FendeVel.Unity.Common.View;
    using FendeVel.Unity.IntegrationServers.Properties;
    using FendeVel.Framework.Logging;
    using FendeVel.Unity.Common.Views.DatabaseConnection;

    using FendeVel.Framework.Models;

    using FendeVel.DotNetDISCommClient;
    using FendeVel.Unity.DotNetDISCommClient.SettingsMgr;

    using CommonResources = FendeVel.Unity.Common.Properties.Resources;

    /// <summary>
    /// Acts as both the view's model, through Model, and its command source, through Commands, so
    /// the view's bindings find ConnectionsItems and the Cmd* properties on this object.
    /// </summary>
    public class DMSConnectionsPresenter : IDMSConnectionsPresenter, IViewPresenter, IHeader, IDisposable, INotifyPropertyChanged {

        /// <summary>
        /// The logger is named after the namespace of the declaring type rather than the class.
        /// </summary>
        private ILog log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        #region Constructor

        /// <summary>
        /// serverPM must be non-null, because its Name and Icon are read straight away and it is
        /// passed to every service call and dialog later.
        /// </summary>
        public DMSConnectionsPresenter(IUnityContainer container, IIconService iconSvc, IISEntity serverPM, IManagementServersService managementServerSvc) {
            _serverPM = serverPM;
            _iconSvc = iconSvc;
            _container = container;
            _managementServerSvc = (IManagementServersService)managementServerSvc;
            // GetTempPath returns a folder path ending in a separator, so EditCommand appends the
            // entity's Path to it directly to build the download location.
            _filePath = System.IO.Path.GetTempPath();
            ShortName = serverPM.Name;
            LongName = serverPM.Name;
            SmallIcon = serverPM.Icon;
            // The LargeIcon setter only stores the value in _icon, and its getter always returns a
            // fixed navigation icon, so this assignment has no visible effect.
            LargeIcon = serverPM.Icon;
            Header = Resources.DMSConnectionsPresenterHeader;
            _svcDatabase = container.Resolve<IDatabaseConnectionService>();
            _view = container.Resolve<IDMSConnectionsView>();
            View = _view;
            _commands = container.Resolve<ICommands>();
            Commands = _commands;

            // Handing this presenter to the view makes it the DataContext of the toolbar and the
            // grid, so their buttons bind to the Cmd* properties below.
            _view.Commands = this;

            // listen for selections from _view
            _view.SelectionChanged += HandleSelection;

            #region Set Up Commands
            CmdDelete = new VisualCommand(DeleteItem,
                CommonResources.CommandsDeleteText, iconSvc.GetActionIcon("Delete16.png"),
                CommonResources.CommandsDeleteToolTip);

            CmdEdit = new VisualCommand(EditCommand,
                CommonResources.CommandsEditItemText, iconSvc.GetActionIcon("Edit16.png"),
                CommonResources.CommandsEditItemToolTip);

            // Edit and Delete start hidden because nothing is selected yet; HandleSelection shows
            // them once an item is picked.
            CmdDelete.Visibility = Visibility.Collapsed;
            CmdEdit.Visibility = Visibility.Collapsed;

            CmdManageCredentials = new VisualCommand(ManageCredentials,
                Resources.CommandsManageOdbcConnectionsText, iconSvc.GetActionIcon("OdbcCredentials16.png"),
                Resources.CommandsManageOdbcConnectionsText);

            CmdNewDomainOdbcDsn = new VisualCommand(NewDomainOdbcDsn,
                CommonResources.ConnNewDomainOdbcDsnMenuText, iconSvc.GetActionIcon("DatabaseODBCDomainNew16.png"));

            CmdNewCustomDsn = new VisualCommand(NewCustomDsn,
                CommonResources.ConnNewCustomDsnMenuText, iconSvc.GetActionIcon("DatabaseTKTSNew16.png"));

            CmdNewGarretraDsn = new VisualCommand(NewGarretraDsn,
                CommonResources.ConnNewGarretraDsnMenuText, iconSvc.GetActionIcon("DatabaseGARRETRANew16.png"));

            // Edit and Delete are active but disabled until a selection exists, while the create
            // and credential commands are usable at once.
            CmdEdit.IsActive = true;
            CmdEdit.IsEnabled = false;

            CmdDelete.IsActive = true;
            CmdDelete.IsEnabled = false;

            CmdManageCredentials.IsActive = true;
            CmdManageCredentials.IsEnabled = true;

            CmdNewDomainOdbcDsn.IsActive = true;
            CmdNewDomainOdbcDsn.IsEnabled = true;

            CmdNewCustomDsn.IsActive = true;
            CmdNewCustomDsn.IsEnabled = true;

            CmdNewGarretraDsn.IsActive = true;
            CmdNewGarretraDsn.IsEnabled = true;

            #endregion

            // Model is assigned only once the view has loaded, and that assignment is what first
            // fills the grid from the server.
            _view.ViewLoaded += HandleViewLoaded;
            // The activation listener is removed again in Dispose.
            ActivationManager.SetActivationChangedListener(_view as DependencyObject, HandleActivationChanged);
        }

        /// <summary>
        /// The handler detaches itself, so the initial Model assignment happens only on the first
        /// load even if the control is loaded again.
        /// </summary>
        private void HandleViewLoaded(object src, EventArgs e) {
            _view.ViewLoaded -= HandleViewLoaded;
            _view.Model = this;
        }

        /// <summary>
        /// Only a non-null selection changes command state here; an empty selection, or one that is
        /// not an IDMSConnectionEntity, leaves Edit and Delete as they were.
        /// </summary>
        private void HandleSelection(object src, SelectionEventArgs e) {
            IDMSConnectionEntity s = e.SelectedItem as IDMSConnectionEntity;
            SelectedItem = s;
            SelectedItems = e.SelectedItems;
            if (SelectedItem != null) {
                CmdDelete.IsEnabled = true;
                CmdEdit.IsEnabled = true;
                CmdDelete.Visibility = Visibility.Visible;
                CmdEdit.Visibility = Visibility.Visible;
                // Reassigning Model resets the view's DataContext and reloads the grid's
                // ItemsSource from ConnectionsItems.
                _view.Model = this;
            }
        }

        /// <summary>
        /// The create and credential commands are shown only while the view is active, through
        /// SetCommand. Edit and Delete also follow activation in IsActive, but their visibility and
        /// enabled state depend on whether an item is selected.
        /// </summary>
        private void HandleActivationChanged(object src, ActivationChangedEventArgs e) {
            SetCommand(CmdManageCredentials, e.IsActive);
            SetCommand(CmdNewDomainOdbcDsn, e.IsActive);
            SetCommand(CmdNewCustomDsn, e.IsActive);
            SetCommand(CmdNewGarretraDsn, e.IsActive);

            if (SelectedItem == null) {
                // if no item selected, disable all buttons except "New"
                CmdDelete.IsActive = e.IsActive;
                CmdEdit.IsActive = e.IsActive;
                CmdDelete.IsEnabled = false;
                CmdDelete.Visibility = Visibility.Collapsed;
                CmdEdit.IsEnabled = false;
                CmdEdit.Visibility = Visibility.Collapsed;
            }
            else {
                CmdDelete.IsActive = e.IsActive;
                CmdEdit.IsActive = e.IsActive;
                CmdDelete.IsEnabled = true;
                CmdEdit.IsEnabled = true;
                CmdDelete.Visibility = Visibility.Visible;
                CmdEdit.Visibility = Visibility.Visible;
            }

            // The command objects are unchanged, so these notifications only make bound controls
            // re-read their Visibility, IsActive and IsEnabled values.
            OnPropertyChanged("CmdManageCredentials");
            OnPropertyChanged("CmdNewDomainOdbcDsn");
            OnPropertyChanged("CmdNewCustomDsn");
            OnPropertyChanged("CmdNewGarretraDsn");
            OnPropertyChanged("CmdDelete");
            OnPropertyChanged("CmdEdit");
        }
        #endregion

        #region Properties
        private IDMSConnectionsView _view;
        private IUnityContainer _container;
        private ICommands _commands;
        private IManagementServersService _managementServerSvc;
        private IDatabaseConnectionService _svcDatabase;
        public ICommands Commands { get; set; }
        private IISEntity _serverPM;
        private IIconService _iconSvc;
        private string _filePath;
        /// <summary>
        /// Stays null until the first StartTimer call, which is why StopTimer checks for null.
        /// </summary>
        private ITimerService _timer = null;
        private ImageSource _icon;
        #endregion

        /// <summary>
        /// Errors from stopping the timer are logged and swallowed, so the caller always goes on to
        /// open its dialog.
        /// </summary>
        private void StopTimer() {
            try {
                if (_timer != null) {
                    _timer.Stop();
                }
            }
            catch (Exception ex) {
                log.Error("Error encountered stopping the timer " + ex.Message);
            }
        }


        /// <summary>
        /// Each call resolves a new ITimerService from the container and replaces the previous
        /// reference. A failure is logged and swallowed rather than thrown.
        /// </summary>
        private void StartTimer() {
            try {
                _timer = _container.Resolve<ITimerService>();
                _timer.Start();
            }
            catch (Exception ex) {
                log.Error("Error encountered starting the timer " + ex.Message);
            }
        }

        /// <summary>
        /// When isNew is false, conn must be non-null, because its Name is dereferenced. expandDsn
        /// is passed only on the edit path; a new connection gets just the server and service.
        /// </summary>
        private void ShowFedDsnDialog(bool isNew, IDMSConnectionEntity conn, string description, string connString, string domain, bool expandDsn) {
            string tempPath = null;
            if (conn != null) {
                string connPath = conn.Path;
                tempPath = conn.TempPath;
            }

            IFederatedDsnPresenter presenter = _container.Resolve<IFederatedDsnPresenter>();
            if (!isNew)
                presenter.SetFedDmsConnection(conn.Name, tempPath, description, connString, domain, _serverPM, conn, _managementServerSvc, expandDsn);
            else
                presenter.SetNewDmsConnection(_serverPM, _managementServerSvc);
            // Show returning true means the dialog saved a change, so the grid is rebuilt from the
            // server.
            if (presenter.Show())
                _view.RepopulateConnectionItems();
        }

        /// <summary>
        /// The timer is stopped for as long as the modal dialog is open and restarted afterwards;
        /// isNew true sends the dialog down its new-connection path, so the null arguments are
        /// never read.
        /// </summary>
        private void NewDomainOdbcDsn() {
            StopTimer();
            ShowDomainOdbcDsnDialog(true, null, null, null, null);
            StartTimer();
        }

        /// <summary>
        /// Follows the same edit/new split as ShowFedDsnDialog. On edit, conn must be non-null, and
        /// its TempPath must already hold the file downloaded by EditCommand.
        /// </summary>
        private void ShowDomainOdbcDsnDialog(bool isNew, IDMSConnectionEntity conn, string description, string connString, string domain) {
            if (conn != null) {
                string connPath = conn.Path;
                string tPath = conn.TempPath;
            }

            IDomainOdbcDsnPresenter presenter = _container.Resolve<IDomainOdbcDsnPresenter>();
            if (!isNew)
                presenter.SetDmsConnection(conn.Name, conn.TempPath, description, connString, domain, _serverPM, conn, _managementServerSvc);
            else {
                presenter.SetNewDmsConnection(_serverPM, _managementServerSvc);
            }
            if (presenter.Show())
                _view.RepopulateConnectionItems();
        }

        /// <summary>
        /// Wraps the custom DSN dialog in a timer stop and restart, the same way NewDomainOdbcDsn
        /// does.
        /// </summary>
        private void NewCustomDsn() {
            StopTimer();
            ShowCustomDsnDialog(true, null, null, null, null);
            StartTimer();
        }

        /// <summary>
        /// Used for new custom connections and as the fallback in EditCommand for any connection
        /// type not matched there.
        /// </summary>
        private void ShowCustomDsnDialog(bool isNew, IDMSConnectionEntity conn, string description, string connString, string domain) {
            string tempPath = null;

            if (conn != null) {
                string connPath = conn.Path;
                tempPath = conn.TempPath;
            }
            
            // get the presenter from the container
            ICustomDsnPresenter presenter = _container.Resolve<ICustomDsnPresenter>();
            if (!isNew) {
                presenter.SetDmsConnection(conn.Name, conn.TempPath, description, connString, domain, _serverPM, conn, _managementServerSvc);
            }
            else {
                presenter.SetNewDmsConnection(_serverPM, _managementServerSvc);
            }
            if (presenter.Show())
                _view.RepopulateConnectionItems();
        }

        /// <summary>
        /// Wraps the Garretra DSN dialog in a timer stop and restart, as for the other create
        /// commands.
        /// </summary>
        private void NewGarretraDsn() {
            StopTimer();
            ShowGarretraDsnDialog(true, null, null, null, null);
            StartTimer();
        }

        /// <summary>
        /// Same edit/new split as the other dialog helpers; on edit, the downloaded file path goes
        /// in through conn.TempPath.
        /// </summary>
        private void ShowGarretraDsnDialog(bool isNew, IDMSConnectionEntity conn, string description, string connString, string domain) {
            string tempPath = null;

            if (conn != null) {
                string connPath = conn.Path;
                tempPath = conn.TempPath;
            }

            // get the presenter from the container
            IGarretraDsnPresenter presenter = _container.Resolve<IGarretraDsnPresenter>();
            if (!isNew) {
                presenter.SetDmsConnection(conn.Name, conn.TempPath, description, connString, domain, _serverPM, conn, _managementServerSvc);
            }
            else {
                presenter.SetNewDmsConnection(_serverPM, _managementServerSvc);
            }
            if (presenter.Show())
                _view.RepopulateConnectionItems();
        }

        /// <summary>
        /// Delete the selected Connection service(s)
        /// </summary>
        private void DeleteItem()
        {
            // Answering No returns before anything is deleted or the selection is touched.
            if (MessageBox.Show(Properties.Resources.DSNConfirmDeletes, Properties.Resources.DSNConnectionTitle, MessageBoxButton.YesNo, MessageBoxImage.Question).Equals(MessageBoxResult.No))
            {
                return;
            }
            // Without a selection list or a service there is nothing to delete, and the command
            // state is left unchanged.
            if (SelectedItems == null || _managementServerSvc == null)
                return;
            try {
                // A single selection deletes SelectedItem, the entity from the last selection
                // event, rather than reading from the list.
                if (SelectedItems.Count == 1) {                   
                    _managementServerSvc.DeleteEntity(SelectedItem);
                    DeleteTkSavedConnection(SelectedItem);
                }
                else {
                    // Each list element is cast to IDMSEntity. An exception from the service or
                    // the cast ends the loop, so later items stay undeleted, and it is reported by
                    // the catch below.
                    foreach (IDMSEntity item in SelectedItems) {
                        _managementServerSvc.DeleteEntity(item);
                        DeleteTkSavedConnection(item);
                    }
                }
            }
            catch (Exception ex) {
                log.Error("Error deleting entity " + ex.Message);
                MessageBox.Show(ex.Message, Properties.Resources.ManagementServersServiceDeleteEntityErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // Refreshing and resetting the selection runs whether or not the delete succeeded, so
            // after any attempt Edit and Delete are hidden until a new selection.
            _view.RepopulateConnectionItems(); ;
            SelectedItem = null;
            SelectedItems = new List<IDMSEntity>();
            CmdDelete.IsEnabled = false;
            CmdDelete.Visibility = Visibility.Collapsed;
            CmdEdit.IsEnabled = false;
            CmdEdit.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Removes the credential file saved on the server for a connection; the name is the
        /// connection name plus ".tcfg", so "Sales" becomes "Sales.tcfg". Any exception is
        /// swallowed, so a missing credential file does not affect the delete.
        /// </summary>
        private void DeleteTkSavedConnection(IDMSEntity item) {
            try {
                string credName = item.Name + ".tcfg";
                _managementServerSvc.DeleteSaveCredentialOnDMS(_serverPM, credName);
            }
            catch (Exception ex) {
            }
        }

        /// <summary>
        /// The timer is stopped while the modal credentials dialog is open. The dialog's result is
        /// ignored and the connection list is not refreshed afterwards.
        /// </summary>
        private void ManageCredentials() {
            StopTimer();
            IManageOdbcCredentialsPresenter presenter = _container.Resolve<IManageOdbcCredentialsPresenter>();
            presenter.LoadOdbcDsnConnections(_serverPM, _managementServerSvc);
            presenter.Show();
            StartTimer();
        }

        /// <summary>
        /// Edit the selected item
        /// </summary>
        private void EditCommand()
        {
            // Does nothing without a selection. SelectedItem already returns null for entities
            // that are not IDMSConnectionEntity, so entity is non-null inside this block.
            if (SelectedItem != null)
            {
                IDMSConnectionEntity entity = SelectedItem as IDMSConnectionEntity;
                // TempPath is stored on the entity itself, because the dialog helpers later read
                // it from conn to find the downloaded file.
                entity.TempPath = _filePath.Trim() + entity.Path;
                _managementServerSvc.DownloadConnectionFromDMS(_serverPM, entity, entity.TempPath);

                string description;
                string server;
                string domain;
                string conDsnString;
                // Reads the downloaded file. The value returned in server is the connect string,
                // which is passed as connString to whichever dialog is chosen below.
                DatabaseConnectionDetailTypes detailType = _svcDatabase.GetConnectionInfo("", entity.TempPath, out description, out server, out domain, out conDsnString, true);
                if (detailType.Equals(DatabaseConnectionDetailTypes.FederatedServerDataSource)) {
                    bool expandDsn = true;
                    // Only the exact value "FALSE" turns enumeration off. A missing, empty or
                    // differently cased value such as "false" leaves expandDsn true.
                    string expVar = this._svcDatabase.GetConnectStringElement(conDsnString, "ENUMERATEDSN");
                    if (expVar != null && expVar.Length > 0) {
                        if (expVar.Equals("FALSE"))
                            expandDsn = false;
                        else
                            expandDsn = true;
                    }
                    ShowFedDsnDialog(false, entity, description, server, domain, expandDsn);
                }
                else if (detailType.Equals(DatabaseConnectionDetailTypes.FederatedLocalDataSource)) {
                    ShowFedLocalDsnDialog(false, entity, description, server, domain);
                }
                else if (detailType.Equals(DatabaseConnectionDetailTypes.ODBC_Domain_DSN)) {
                    ShowDomainOdbcDsnDialog(false, entity, description, server, domain);
                }
                else if (detailType.Equals(DatabaseConnectionDetailTypes.GARRETRA_DSN)) {
                    ShowGarretraDsnDialog(false, entity, description, server, domain);
                }
                else {
                    ShowCustomDsnDialog(false, entity, description, server, domain);
                }
            }
        }

        /// <summary>
        /// Same edit/new split as the other dialog helpers, for federated local data sources. It is
        /// reached only from EditCommand, with isNew false.
        /// </summary>
        private void ShowFedLocalDsnDialog(bool isNew, IDMSConnectionEntity conn, string description, string connString, string domain) {
            string tempPath = null;
            if (conn != null) {
                string connPath = conn.Path;
                tempPath = conn.TempPath;
            }
            ILocalFederatedDsnPresenter presenter = _container.Resolve<ILocalFederatedDsnPresenter>();
            if (!isNew)
                presenter.SetDmsConnection(conn.Name, conn.TempPath, description, connString, domain, _serverPM, conn, _managementServerSvc);
            else
                presenter.SetNewDmsConnection(_serverPM, _managementServerSvc);
            if (presenter.Show())
                _view.RepopulateConnectionItems();
        }

        /// <summary>
        /// Display a list of data server connections on server, sorted by name
        /// </summary>
        public IEnumerable<IDMSEntity> ConnectionsItems {
            get {
                // Every read queries the service again and sorts by Name, so the view's Model
                // setter and RepopulateConnectionItems always receive the server's current list.
                return _managementServerSvc.GetConnections(_serverPM).OrderBy(srtName => srtName.Name);
            }
            // Assignments are ignored; the list always comes from the service.
            set {
            }
        }

        /// <summary>
        /// Signal the _view is detaching
        /// </summary>
        public void Dispose()
        {
            // Removes the activation listener added in the constructor, drops the command
            // references, and stops any running timer.
            ActivationManager.ClearActivationChangedListener(_view as DependencyObject);
            _commands = null;
            CmdEdit = null;
            CmdDelete = null;
            CmdManageCredentials = null;
            CmdNewDomainOdbcDsn = null;
            CmdNewCustomDsn = null;
            CmdNewGarretraDsn = null;
            StopTimer();
        }
        #region private command handlers
        /// <summary>
        /// Controls command visibility and activity based on the activation state of the view.
        /// </summary>
        private void SetCommand(VisualCommand command, Boolean isActive) {
            // Visibility and IsActive always change together: active means Visible, inactive means
            // Collapsed.
            Visibility v = Visibility.Visible;
            if (!isActive) {
                v = Visibility.Collapsed;
            }
            command.Visibility = v;
            command.IsActive = isActive;
        }

        /// <summary>
        /// Return the user control as its _view
        /// </summary>
        public object View { get; private set; }

        /// <summary>
        /// Returns the header
        /// </summary>
        public object Header { get; private set; }

        /// <summary>
        /// Returns the short name of the item
        /// </summary>
        public string ShortName { get; private set; }
       
        /// <summary>
        /// Returns the long name of the item
        /// </summary>
        public string LongName { get; private set; }
        /// <summary>
        /// Returns the small icon of the item
        /// </summary>
        public ImageSource SmallIcon { get; private set; }
       
        /// <summary>
        /// Gets/Sets the large icon of the item
        /// </summary>
        public ImageSource LargeIcon {
            // Always returns the same navigation icon, whatever was stored through the setter.
            get { return _iconSvc.GetIcon("Navigation/Database24.png"); }
            set { _icon = value; }
        }

        /// <summary>
        /// Event on property changes occur
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name only when at least one handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName) {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Filled from each selection event and reset to an empty list after a delete.
        /// </summary>
        private IList _selectedItems;
        /// <summary>
        /// Stored as IEntity; the SelectedItem getter casts it, so an entity that is not an
        /// IDMSConnectionEntity reads back as null.
        /// </summary>
        private IEntity _selectedItem;
        /// <summary>
        /// The multi connection service files selected from the _view
        /// </summary>
        public IList SelectedItems { get { return _selectedItems; } set { _selectedItems = value; } }
        /// <summary>
        /// The single connection service file select from the _view
        /// </summary>
        public IDMSConnectionEntity SelectedItem { get { return _selectedItem as IDMSConnectionEntity; } set { _selectedItem = value; } }
        #endregion private command handlers

        #region CommandProperties
        /// <summary>
        /// Edit the selected item
        /// </summary>
        public VisualCommand CmdEdit { get; set; }
        /// <summary>
        /// Delete the selected item
        /// </summary>
        public VisualCommand CmdDelete { get; set; }
        /// <summary>
        /// Opens the ODBC credentials dialog; it is enabled from construction and shown or hidden
        /// with activation.
        /// </summary>
        public VisualCommand CmdManageCredentials { get; set; }
        /// <summary>
        /// The three create commands below are all built in the constructor and set to null by
        /// Dispose.
        /// </summary>
        public VisualCommand CmdNewDomainOdbcDsn { get; set; }
        public VisualCommand CmdNewCustomDsn { get; set; }
        public VisualCommand CmdNewGarretraDsn { get; set; }

        #endregion CommandProperties
    }
}

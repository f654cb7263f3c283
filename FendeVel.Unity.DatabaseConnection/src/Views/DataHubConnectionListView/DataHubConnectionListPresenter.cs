/*
 * Connects the data hub connection grid view and its model to the shared commands and the event
 * aggregator. The constructor builds six visual commands and registers each with its matching
 * shared command. It then makes this presenter the view's commands object, subscribes to the
 * refresh event and resolves the model. Last, it adds a count label to the details header and
 * hands the model to the view. Selection events from the view set SelectedItem and SelectedItems,
 * whose setters enable the commands. Most handlers only publish an aggregator event carrying the
 * selection, and Dispose undoes the registrations and the label.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FendeVel.Framework.Commands;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.DatabaseConnection.Views.ConnectionsListView;
using FendeVel.Windows.Forms.Objects;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Repository;
using CommonResources = FendeVel.Unity.Common.Properties.Resources;

// The file imports both FendeVel.Framework and FendeVel.Unity.Common namespaces that hold a VisualCommand; it means the studio's (which derives from the framework's).
using VisualCommand = FendeVel.Unity.Common.Commands.VisualCommand;
namespace FendeVel.Unity.DatabaseConnection.Views.DataHubConnectionListView
{
    /// <summary>
    /// Provides logic for the DatabaseConnectionListView.
    /// </summary>
    public class DataHubConnectionListPresenter : IEntityDetailsPresenter, IDataHubConnectionListPresenter
    {
        #region Fields

        /// <summary>
        /// In a field initializer GetCurrentMethod reports the constructor, so the logger is named
        /// after this class's namespace.
        /// </summary>
        private ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);
        private IDataHubConnectionListView view;
        private IRegionManager mgrRegion;
        private IUnityContainer container;
        private IEventAggregator eventAggregator;
        private FrameworkElement menu;
        private IIconService svcIcon;
        private IDatabaseConnectionService svcDatabase;
        private Label _countValue;
        private IList _selectedItems;
        private DatabaseConnectionObject _selectedItem;
        private FrameworkElement _visualToPrint;

        #endregion Fields

        #region Constructors (1)

        public DataHubConnectionListPresenter(IUnityContainer container,
            IDataHubConnectionListView view,
            IEventAggregator eventAggregator,
            IRegionManager mgrRegion,
            ConnectionsMenu menu,
            IIconService svcIcons,
            IDatabaseConnectionService svcDatabase,
            IEntity entity,
            ICommands commands)
        {
            this.view = view;
            this.Commands = commands;
            this.menu = menu;
            this.svcIcon = svcIcons;
            this.eventAggregator = eventAggregator;
            this.container = container;
            this.mgrRegion = mgrRegion;
            this.container = container;
            this.svcDatabase = svcDatabase;

            View = view;

            // Listen for selection changes
            view.SelectionChanged += HandleSelection;
            // A double-click in the grid ends in FindFederatedConnection, which publishes the path
            // of SelectedItem.
            view.ConnectionClicked += FindFederatedConnection;

            ActivationManager.SetActivationChangedListener(view, HandleActivationChanged);

            // Each command pairs a handler with its text, icon and tooltip. Only CmdPrint is
            // enabled here. The others are enabled by SetCommands or the SelectedItems setter once
            // the view reports a selection.
            CmdConfigureHub = new VisualCommand(ConfigureHub, CommonResources.CommandsNewText, svcIcons.GetActionIcon("DatabaseNew16.png"),
                CommonResources.CommandsNewToolTip);

            CmdOpen = new VisualCommand(OpenAdministratorCommand, CommonResources.CommandsOpenText, svcIcons.GetActionIcon("Open16.png"),
                CommonResources.CommandsOpenToolTip);

            CmdRefresh = new VisualCommand(RefreshDataHandler, CommonResources.CommandsRefreshText, svcIcons.GetActionIcon("Refresh16.png"),
                CommonResources.CommandsRefreshToolTip);

            CmdDelete = new VisualCommand(DeleteItem, CommonResources.CommandsDeleteText, svcIcons.GetActionIcon("Delete16.png"),
                CommonResources.CommandsDeleteToolTip);

            CmdPrint = new VisualCommand(PrintConnection, CommonResources.CommandsPrintText, svcIcon.GetActionIcon("Print16.png"),
                CommonResources.CommandsPrintToolTip);
            CmdPrint.IsEnabled = true;

            CmdEdit = new VisualCommand(EditConnectionCommand, CommonResources.CommandsEditItemText, svcIcons.GetActionIcon("Edit16.png"),
                CommonResources.CommandsEditItemToolTip);

            // These registrations let the shared commands in ICommands invoke the handlers.
            // Dispose unregisters through the same properties, so those properties must not be
            // replaced in between.
            this.Commands.Refresh.RegisterCommand(CmdRefresh);
            this.Commands.NewConnection.RegisterCommand(CmdConfigureHub);
            this.Commands.Open.RegisterCommand(CmdOpen);
            this.Commands.EditItem.RegisterCommand(CmdEdit);
            this.Commands.Delete.RegisterCommand(CmdDelete);
            this.Commands.Print.RegisterCommand(CmdPrint);

            // The menu receives the shared ICommands, while the view receives this presenter, so
            // bindings in the view's toolbar and grid resolve against this presenter.
            menu.Commands = this.Commands;
            view.Commands = this;

            // Pressing Delete within the view invokes the shared Delete command, which reaches
            // DeleteItem through the registration above.
            this.Commands.AddKeyBinding(view, this.Commands.Delete);

            // ThreadOption.UIThread runs RefreshDataEvent on the UI thread even when the event is
            // published from another thread, which the model and view updates need. The payload
            // entity is ignored.
            eventAggregator.GetEvent<RefreshFedSvrConnectionsEvent>().Subscribe(RefreshDataEvent, ThreadOption.UIThread);          

            // Resolving the model runs its constructor, which loads the connection list
            // synchronously, so ItemCount is ready for the label below.
            Model = container.Resolve<DataHubConnectionListPM>();

            _countValue = new Label();

            mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Add(_countValue);
            mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Activate(_countValue);
            // The label text is the resource text, a space and the count, so five connections give
            // the text followed by " 5". It is set only here, so RefreshData leaves it unchanged.
            _countValue.Content = Resources.DatabaseConnectionsGridViewTotalCount + " " + Model.ItemCount;

            // Set last because the view's Model setter reads the model's items at once, so Model
            // must already be resolved.
            view.Model = Model;
        }

        /// <summary>
        /// Copies the view's activation onto IsActive of all six commands. IsEnabled stays driven
        /// by the selection setters.
        /// </summary>
        private void HandleActivationChanged(object src, ActivationChangedEventArgs e)
        {
            CmdOpen.IsActive = e.IsActive;
            CmdConfigureHub.IsActive = e.IsActive;
            CmdRefresh.IsActive = e.IsActive;
            CmdDelete.IsActive = e.IsActive;
            CmdPrint.IsActive = e.IsActive;
            CmdEdit.IsActive = e.IsActive;
        }
        #endregion Constructors

        #region Methods
        /// <summary>
        /// Unregisters the same instances the constructor registered. Any exception from removing
        /// the label is swallowed, so Dispose finishes either way.
        /// </summary>
        public void Dispose()
        {
            // unregister from commands
            this.Commands.Refresh.UnregisterCommand(CmdRefresh);
            this.Commands.NewConnection.UnregisterCommand(CmdConfigureHub);
            this.Commands.Open.UnregisterCommand(CmdOpen);
            this.Commands.EditItem.UnregisterCommand(CmdEdit);
            this.Commands.Delete.UnregisterCommand(CmdDelete);
            this.Commands.Print.UnregisterCommand(CmdPrint);

            // Remove the summary control from the header
            try
            {
                mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Remove(_countValue);
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Publishes true on ConfigureDataHubEvent and, unlike edit and open, needs no selection.
        /// </summary>
        private void ConfigureHub()
        {
            eventAggregator.GetEvent<ConfigureDataHubEvent>().Publish(true);
        }

        private void EditConnectionCommand()
        {
            if (this.SelectedItem != null)
            {
                eventAggregator.GetEvent<OpenDatabaseConnectionEvent>().Publish(SelectedItem);
            }
        }

        /// <summary>
        /// Checks SelectedItem but then acts on every row in SelectedItems, casting each to
        /// DatabaseConnectionObject. Each row whose name is not blank after trimming gets an
        /// OpenEntityEvent carrying a MockEntity built from the name and "FedServer". With rows
        /// named "A" and "  ", only "A" is published.
        /// </summary>
        private void OpenAdministratorCommand()
        {
            if (this.SelectedItem != null)
            {
                IEntity _entity = null;

                foreach (Windows.Forms.Objects.DatabaseConnectionObject item in SelectedItems)
                {
                    if (!string.IsNullOrEmpty(item.Name.Trim()))
                    {
                        _entity = new MockEntity(item.Name, "FedServer");
                        if (_entity != null)
                        {
                            eventAggregator.GetEvent<OpenEntityEvent>().Publish(_entity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only the confirmation happens here; on Yes the whole SelectedItems list is published and
        /// the subscriber does the deletion. Any other answer publishes nothing.
        /// </summary>
        private void DeleteItem()
        {
            var result = MessageBox.Show(Resources.DatabaseConnectionsListPresenterConfirmDelete,
                                                    Resources.DatabaseConnectionsListPresenterDeleteButton,
                                                    MessageBoxButton.YesNo);

            if (result.Equals(MessageBoxResult.Yes))
            {
                eventAggregator.GetEvent<DeleteFedSvrConnectionEvent>().Publish(SelectedItems);
            }
        }

        private void ClearCachedCredentials()
        {
            eventAggregator.GetEvent<ClearCachedCredentialsEvent>().Publish(null);
        }
        /// <summary>
        /// The event arguments are ignored; the published path comes from SelectedItem.
        /// </summary>
        private void FindFederatedConnection(object src, DefaultActionEventArgs e)
        {
            if (this.SelectedItem != null)
            {
                eventAggregator.GetEvent<FindInFedSvrTreeEvent>().Publish(this.SelectedItem.PathURI);
            }
        }

        /// <summary>
        /// Publishes the view's VisualToPrint, which is its grid, not this presenter's own
        /// VisualToPrint property.
        /// </summary>
        private void PrintConnection()
        {
            eventAggregator.GetEvent<PrintConnectionEvent>().Publish(view.VisualToPrint);
        }

        private void SaveCredentials()
        {
            if (this.SelectedItem != null)
            {
                eventAggregator.GetEvent<SaveCredentialsEvent>().Publish(SelectedItem);
            }
        }

        private void RefreshDataHandler()
        {
            RefreshData();
            this.log.Debug("Refresh Data from data hub connection list");
        }

        private void RefreshDataEvent(IEntity entity)
        {
            RefreshData();
        }

        /// <summary>
        /// The model must reload first, because UpdateView re-reads DatabaseConnectionItems, which
        /// RefreshItems replaces. Both the refresh command and RefreshFedSvrConnectionsEvent end
        /// here.
        /// </summary>
        private void RefreshData()
        {
            Model.RefreshItems();
            view.UpdateView();
        }

        /// <summary>
        /// The first selected row becomes SelectedItem, or null if it is not a
        /// DatabaseConnectionObject. SelectedItem is set before SelectedItems, so the multi-row
        /// check can override the Delete state that SetCommands just enabled.
        /// </summary>
        private void HandleSelection(object src, SelectionEventArgs e)
        {
            DatabaseConnectionObject _item = e.SelectedItems[0] as DatabaseConnectionObject;
            SelectedItem = _item;
            SelectedItems = e.SelectedItems;
        }
        #endregion Methods

        #region Properties
        public object View { get; private set; }
        public DataHubConnectionListPM Model { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;
        public IHeader Header { get; private set; }

        /// <summary>
        /// Fires when the selection changes.
        /// </summary>
        public event SelectionEventHandler SelectionChanged;

        /// <summary>
        /// Command states change here only when more than one row is selected. Every row is cast to
        /// IDatabaseConnection, and the scan stops at the first DataHubConnection. For three rows
        /// where the second is a DataHubConnection, it stops at i = 1 and disables Delete while
        /// enabling the other five. With zero or one row, the states stay as SetCommands left them.
        /// </summary>
        public IList SelectedItems
        {
            get { return _selectedItems; }
            set
            {
                _selectedItems = value;

                if (_selectedItems.Count > 1)
                {
                    bool containsDataHubConnection = false;
                    for (int i = 0; i < _selectedItems.Count; i++)
                    {
                        if(((IDatabaseConnection)_selectedItems[i]).DbDACType == DatabaseConnectionDetailTypes.DataHubConnection)
                        {
                            containsDataHubConnection = true;
                            break;
                        }
                    }
                    CmdOpen.IsEnabled = true;
                    CmdEdit.IsEnabled = true;
                    CmdConfigureHub.IsEnabled = true;
                    CmdRefresh.IsEnabled = true;
                    CmdDelete.IsEnabled = !containsDataHubConnection;
                    CmdPrint.IsEnabled = true;
                }
            }
        }

        public DatabaseConnectionObject SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                SetCommands(value);
            }
        }

        /// <summary>
        /// A null value is stored but leaves every IsEnabled as it was. A non-null value enables
        /// all six commands, including Delete.
        /// </summary>
        private void SetCommands(DatabaseConnectionObject value)
        {
            _selectedItem = value;

            if (_selectedItem != null)
            {
                CmdConfigureHub.IsEnabled = true;
                CmdOpen.IsEnabled = true;
                CmdEdit.IsEnabled = true;
                CmdRefresh.IsEnabled = true;
                CmdDelete.IsEnabled = true;
                CmdPrint.IsEnabled = true;
            }
        }

        public FrameworkElement VisualToPrint
        {
            set { _visualToPrint = value; }
            get { return _visualToPrint; }
        }

        public string ShortName
        {
            get { return Resources.DatabaseConnectionListPresenterShortName; }
        }

        public string LongName
        {
            get { return Resources.DatabaseConnectionListPresenterLongName; }
        }

        /// <summary>
        /// The icon service is asked again on every read.
        /// </summary>
        public ImageSource SmallIcon
        {
            get { return svcIcon.GetIcon("Navigation/DHUB16.png"); }
        }

        public ImageSource LargeIcon
        {
            get { return svcIcon.GetIcon("Navigation/DHUB24.png"); }
        }

        /// <summary>
        /// Gets or sets the CmdConfigureHub command.
        /// </summary>
        /// <value>The CmdConfigureHub command.</value>
        public VisualCommand CmdConfigureHub { get; set; }

        /// <summary>
        /// Gets or sets the CmdOpen command.
        /// </summary>
        /// <value>The CmdOpen command.</value>
        public VisualCommand CmdOpen { get; set; }

        /// <summary>
        /// Gets or sets the CmdRefresh command.
        /// </summary>
        /// <value>The CmdRefresh command.</value>
        public VisualCommand CmdRefresh { get; set; }

        /// <summary>
        /// Gets or sets the CmdDelete command.
        /// </summary>
        /// <value>The CmdDelete command.</value>
        public VisualCommand CmdDelete { get; set; }

        /// <summary>
        /// Gets or sets the CmdPrint command.
        /// </summary>
        /// <value>The CmdPrint command.</value>
        public VisualCommand CmdPrint { get; set; }

        /// <summary>
        /// Gets or sets the CmdEdit command.
        /// </summary>
        /// <value>The CmdEdit command.</value>
        public VisualCommand CmdEdit { get; set; }

        public ICommands Commands { get; set; }
        #endregion Properties

        public event DefaultActionEventHandler ConnectionClicked;


    }
}

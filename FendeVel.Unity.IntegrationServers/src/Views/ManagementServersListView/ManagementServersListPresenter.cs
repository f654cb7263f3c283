/*
 * Lists management servers by copying them from the definitions service into an observable
 * collection, which is sorted by name and bound to the view. A count of the servers is shown in a
 * shared header region. Selection events from the view decide which commands are enabled. Each
 * command copies the current selection and hands it to the behaviors object. User-changed and
 * server-changed events refresh the behaviors and reload the list. Each load also decides whether
 * to show the list, a connect prompt or a status message, depending on whether an auth server is
 * defined and a user identity is available. Dispose undoes the registrations made in the
 * constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Navigation;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Utils;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views.MetadataOptions;
using FendeVel.Unity.DotNetBaseCpp;
using FendeVel.Unity.IntegrationServers.Properties;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using System.Windows.Media;

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServersListView
{
    /// <summary>
    /// Presenter for ManagementServersListView
    /// </summary>
    public class ManagementServersListPresenter : IManagementServersListPresenter
    {
        #region members
        // Configure logging per-class
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        private ManagementServersListView _view;
        private IUnityContainer _container;
        private IRegionManager _regionMgr;
        private IEventAggregator _aggregator;
        private ICommands _commands;
        private IIconService _iconSvc;
        private IMessageBoxService _msgSvc;
        private IManagementServerDefinitionsService _serverSvc;
        private IManagementServerCommandBehaviors _behaviors;
        /// <summary>
        /// Backing collection for the grid; its CollectionChanged handler keeps ServerCount equal
        /// to its element count.
        /// </summary>
        private ObservableCollection<IISEntity> _serverPMs;
        /// <summary>
        /// Header panel holding the count label; it is added to the shared region in the
        /// constructor and removed in Dispose.
        /// </summary>
        private StackPanel _countPanel; 
        #endregion

        #region Commands
        /// <summary>
        /// Gets the command to find selected application server in the left pane.
        /// </summary>
        public VisualCommand FindInLeftPaneCmd { get; private set; }
        /// <summary>
        /// Gets the command to unload processes in selected servers.
        /// </summary>
        public VisualCommand UnloadProcessesCmd { get; private set; }

        /// <summary>
        /// Gets the command to expand all items below the selected server.
        /// </summary>
        public VisualCommand ExpandAllCmd { get; private set; }
        #endregion

        private int _ServerCount;
        /// <summary>
        /// The list starts visible with the connect prompt hidden, and LoadServers overwrites all
        /// three values during construction.
        /// </summary>
        private string _serverListStatus = "";
        private bool _bConnectVisible = false;
        private bool _bServersListVisible = true;

        #region constructor
        /// <summary>
        /// Constructs a ManagementServersListPresenter with the specified dependencies.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="container">The container.</param>
        /// <param name="aggregator">The aggregator.</param>
        /// <param name="commands">The commands.</param>
        /// <param name="iconSvc">The icon service.</param>
        /// <param name="msgSvc">The message box service.</param>
        /// <param name="regionMgr">The region manager.</param>
        /// <param name="ServerSvc">The IS server definitions service.</param>
        /// <param name="behaviors">The server command behaviors.</param>
        public ManagementServersListPresenter(ManagementServersListView view, IUnityContainer container, IEventAggregator aggregator,
            ICommands commands, IIconService iconSvc, IMessageBoxService msgSvc, IRegionManager regionMgr,
            IManagementServerDefinitionsService ServerSvc, IManagementServerCommandBehaviors behaviors)
        {
            _view = view;
            _container = container;
            _aggregator = aggregator;
            _commands = commands;
            _iconSvc = iconSvc;
            _msgSvc = msgSvc;
            _regionMgr = regionMgr;
            _behaviors = behaviors;
            // The behaviors object is given the view so its operations can act on this list.
            _behaviors.View = view;
            _serverSvc = ServerSvc;

            // Both events route to ExecuteRefresh, which ignores the string payload and always
            // reloads in full.
            _aggregator.GetEvent<OMRUserChangedEvent>().Subscribe(ExecuteRefresh);
            _aggregator.GetEvent<OMRServerChangedEvent>().Subscribe(ExecuteRefresh);

            ActivationManager.SetActivationChangedListener(_view, HandleActivationChanged);

            _commands.AddKeyBinding(_view, _commands.Delete);

            // Set up ManagementServers commands
            this.UnloadProcessesCmd = new VisualCommand(this.ExecuteUnloadProcesses,
                Resources.CommandsUnloadProcesses,
                iconSvc.GetActionIcon("ProcessUnload16.png"),
                Resources.CommandsUnloadProcessesTooltip);
            this.ExpandAllCmd = new VisualCommand(this.ExecuteExpandAll,
                Resources.CommandsExpandAllText,
                iconSvc.GetActionIcon("ExpandAll16.png"),
                Resources.CommandsExpandAllTooltip);
            this.FindInLeftPaneCmd = new VisualCommand(this.ExecuteFindInLeftPane,
                Resources.CommandsFindInLeftPane,
                iconSvc.GetActionIcon("FindIn16.png"),
                Resources.CommandsFindInLeftPaneTooltip);

            // Registering with the shared composite commands lets toolbar and menu commands
            // elsewhere reach this presenter; Dispose unregisters them.
            _commands.FindInLeftPane.RegisterCommand(FindInLeftPaneCmd);
            _commands.ExpandAll.RegisterCommand(ExpandAllCmd);
            _commands.UnloadProcesses.RegisterCommand(UnloadProcessesCmd);

            _serverPMs = new ObservableCollection<IISEntity>();

            // The handler is attached before the first load so the initial fill already updates
            // the count; loading three servers into the empty collection leaves ServerCount at 3.
            _serverPMs.CollectionChanged += (CollectionChanged_sender, CollectionChanged_e) =>
            {
                ServerCount = ((ICollection)CollectionChanged_sender).Count;
            };

            // Load Servers
            LoadServers();

            ((ListCollectionView)CollectionViewSource.GetDefaultView(_serverPMs)).CustomSort = new ConfigSorter();



            // Set up the view
            _view.Model = _serverPMs;
            // The view binds against this presenter, whose setters raise PropertyChanged only when
            // a value actually changes.
            _view.DataContext = this;
            _view.Commands = this;

            _view.SelectionChanged += HandleSelectionChanged;
            _view.DefaultAction += HandleDefaultAction;
            _view.ConnectClicked += HandleConnect;

            TextBlock lbl = new TextBlock();
            lbl.Text = Resources.ManagementServersListPresenterTotalCountLabel;


            TextBlock txtCount = new TextBlock();
            txtCount.DataContext = this;

            // A one-way binding to ServerCount refreshes the header text each time
            // FirePropertyChanged reports that property.
            Binding totalBinding = new Binding();
            totalBinding.Mode = BindingMode.OneWay;
            totalBinding.Path = new PropertyPath("ServerCount");
            txtCount.SetBinding(TextBlock.TextProperty, totalBinding);

            txtCount.Margin = new Thickness(5, 0, 2, 0);

            _countPanel = new StackPanel();
            _countPanel.Orientation = Orientation.Horizontal;
            _countPanel.VerticalAlignment = VerticalAlignment.Center;
            _countPanel.Children.Add(lbl);
            _countPanel.Children.Add(txtCount);
            // The panel must be both added and activated to show up in the header region.
            _regionMgr.Regions[RegionNames.DetailsHeaderExtraContent].Add(_countPanel);
            _regionMgr.Regions[RegionNames.DetailsHeaderExtraContent].Activate(_countPanel);

            // Nothing is selected yet, so this first call disables all three commands.
            UpdateCommands();
        }
        #endregion

        #region private methods

        private void ExecuteRefresh(string blah)
        {
            // Behaviors are refreshed first, then the list is reloaded from the service and
            // command states are recomputed.
            _behaviors.Refresh();
            HandleRefresh();
        }


        private void ExecuteRetryLogin()
        {
            IList<IDMSEntity> selectedItems = new List<IDMSEntity>();

            foreach (IDMSEntity item in this.SelectedServerPMs)
            {
                selectedItems.Add(item);
            }

            _behaviors.RetryLogin(selectedItems);
        }

        private void ExecuteFindInLeftPane()
        {
            // Only the first selected server is used; UpdateCommands enables this command only
            // when exactly one server is selected.
            _behaviors.FindInLeftPane((IDMSEntity)this.SelectedServerPMs[0]);
        }

        private void ExecuteRemove()
        {
            IList<IDMSEntity> selectedItems = new List<IDMSEntity>();

            foreach (IDMSEntity item in this.SelectedServerPMs)
            {
                selectedItems.Add(item);
            }

            _behaviors.Remove(selectedItems);
        }

        private void ExecuteUnloadProcesses()
        {
            // The selection is copied into a new list, casting each item to IDMSEntity, so the
            // behavior works on a snapshot that later selection changes do not alter.
            IList<IDMSEntity> selectedItems = new List<IDMSEntity>();

            foreach (IDMSEntity item in this.SelectedServerPMs)
            {
                selectedItems.Add(item);
            }

            _behaviors.UnloadProcesses(selectedItems);
        }

        private void ExecuteExpandAll()
        {
            IList<IDMSEntity> selectedItems = new List<IDMSEntity>();

            foreach (IDMSEntity item in this.SelectedServerPMs)
            {
                selectedItems.Add(item);
            }

            _behaviors.ExpandAll(selectedItems);
        }

        /// <summary>
        /// Commands that accept many servers need at least one selected, while FindInLeftPane needs
        /// exactly one; with two selected, ExpandAll and UnloadProcesses are enabled and
        /// FindInLeftPane is disabled.
        /// </summary>
        private void UpdateCommands()
        {
            bool bOnlyOneSelected = (SelectedServerPMs.Count == 1);
            bool bSomethingSelected = SelectedServerPMs.Count > 0;

            this.ExpandAllCmd.IsEnabled = bSomethingSelected;
            this.FindInLeftPaneCmd.IsEnabled = bOnlyOneSelected;
            this.UnloadProcessesCmd.IsEnabled = bSomethingSelected;
        }
        #endregion

        #region Any text change need to be reflected in view.
        public int ServerCount
        {
            get { return _ServerCount; }
            set
            {
                // Raises PropertyChanged only on a real change, so a reload that ends at the same
                // count does not refresh the binding.
                if (value != _ServerCount)
                {
                    _ServerCount = value;
                    this.FirePropertyChanged("ServerCount");
                }
            }
        }

        #endregion


        #region event handling
        private void HandleDefaultAction(object source, DefaultActionEventArgs e)
        {
            // Publishes the double-clicked item so the tree can locate it; the view raises this
            // only for a left double-click with a single row selected, and an item that is not an
            // IDMSEntity is published as null.
            _aggregator.GetEvent<FindDMSEntityInDMSTreeEvent>().Publish(e.Item as IDMSEntity);
            UpdateCommands();
        }

        private void HandleRefresh()
        {
            LoadServers();
            UpdateCommands();
        }

        #region private void LoadServers()
        /// <summary>
        /// The collection is always repopulated first, so it matches the service even when the list
        /// ends up hidden. Three outcomes follow: no auth server defined, no identity available, or
        /// a list that may still be empty.
        /// </summary>
        private void LoadServers()
        {
            _serverPMs.Clear();

            foreach (IISEntity server in _serverSvc.Servers)
            {
                _serverPMs.Add(server);
            }


            if (!MetadataOptionsUtil.IsAuthServerDefined())
            {
                // Without an auth server there is nothing to connect to, so both the list and the
                // connect prompt are hidden and only the status message shows.
                IsServersListVisible = false;
                IsConnectVisible = false;
                ServerListStatus = Resources.ManagementServersListPresenterNoMetadataServerDefined;
                return;
            }
            
            
                AuthIdentity omrID = null;
                string password = "";
                // The identity and password come back through ref arguments; a null identity or an
                // empty user id means nobody is logged in, so the connect prompt is shown instead
                // of the list.
                PlatformIdentity.GetIdentity(ref omrID, ref password);
                if (omrID == null || string.IsNullOrEmpty(omrID.UserId))
                {
                    IsServersListVisible = false;
                    IsConnectVisible = true;
                    
                ServerListStatus = Resources.ManagementServersListPresenterNoMetadataServerConnection;
                return;
            }

            // With zero servers the list is hidden and the status reads the no-servers message;
            // with five servers the list is visible and the status is empty.
            IsServersListVisible = (_serverPMs.Count > 0) ?  true : false;
            IsConnectVisible = false;
            ServerListStatus =  (IsServersListVisible == true) ?  "" : Resources.ManagementServersListPresenterNoServers;
        }
        #endregion // LoadServers()

        public string ServerListStatus
        {
            get { return _serverListStatus; }
            set
            {
                if (value != _serverListStatus)
                {
                    _serverListStatus = value;
                    this.FirePropertyChanged("ServerListStatus");
                }
            }
        }

        public bool IsServersListVisible
        {
            get { return _bServersListVisible; }
            set
            {
                if (value != _bServersListVisible)
                {
                    _bServersListVisible = value;
                    this.FirePropertyChanged("IsServersListVisible");
                }
            }
        }

        public bool IsConnectVisible
        {
            get { return _bConnectVisible; }
            set
            {
                if (value != _bConnectVisible)
                {
                    _bConnectVisible = value;
                    this.FirePropertyChanged("IsConnectVisible");
                }
            }
        }

        #region IManagementServersListPresenter Members

        /// <summary>
        /// Sets a value indicating whether view is active.
        /// </summary>
        /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        public bool IsActive
        {
            // Activation is pushed to all three commands together, so none of them stays active
            // for a view that has lost activation.
            set
            {
                this.UnloadProcessesCmd.IsActive = value;
                this.ExpandAllCmd.IsActive = value;
                this.FindInLeftPaneCmd.IsActive = value;
            }
        }

        #endregion

        private void HandleActivationChanged(object source, ActivationChangedEventArgs e)
        {
            // After activation changes, the enabled states are recomputed from the current
            // selection.
            this.IsActive = e.IsActive;

            UpdateCommands();
        }

        private void HandleSelectionChanged(object source, SelectionEventArgs e)
        {
            // The view supplies a List<IISEntity>; any other type becomes null here, and the
            // SelectedServerPMs getter then substitutes an empty list.
            this.SelectedServerPMs = e.SelectedItems as List<IISEntity>;

            UpdateCommands();
        }

        private void HandleConnect(object sender, EventArgs e)
        {
            // The metadata options presenter is resolved from the container on each click rather
            // than held in a field.
            IMetadataOptionsPresenter opts = _container.Resolve<IMetadataOptionsPresenter>();
            opts.Connect();
        }
        #endregion

        #region private properties
        private IList<IISEntity> SelectedServerPMs
        {
            get
            {

                // Lazily substituting an empty list means callers never see null, even after a
                // null selection was assigned.
                if (_SelectedServerPMs == null)
                {
                    _SelectedServerPMs = new List<IISEntity>(0);
                }

                return _SelectedServerPMs;
            }
            set
            {
                _SelectedServerPMs = value;
            }
        }
        #endregion private properties
        private IList<IISEntity> _SelectedServerPMs;

        #region private methods

        /// <summary>
        /// Find a server based on supplied name parameter
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private IISEntity FindServer(string name)
        {
            foreach (IISEntity server in _serverPMs)
            {
                if (server.Name == name)
                {
                    return server;
                }
            }

            return null; // server not found
        }

        #endregion private methods

        private class ConfigSorter : IComparer
        {
            #region IComparer Members

            /// <summary>
            /// Orders by Name using string.CompareTo; every item must be an IISEntity with a
            /// non-null Name.
            /// </summary>
            int IComparer.Compare(object x, object y)
            {
                IISEntity configX = x as IISEntity;
                IISEntity configY = y as IISEntity;
                return configX.Name.CompareTo(configY.Name);
            }

            #endregion
        }


        #region IViewPresenter Members
        public object View
        {
            get
            {
                return _view;
            }
        }
        #endregion

        #region IHeader Members

        public string ShortName
        {
            get
            {
                // Short and long names return the same resource string.
                return Resources.ManagementServersItemPMName;
            }
        }

        public string LongName
        {
            get
            {
                return Resources.ManagementServersItemPMName;
            }
        }

        public ImageSource SmallIcon
        {
            get
            {
                return null;
            }
        }

        public ImageSource LargeIcon
        {
            get
            {
                // Only the large icon is supplied; SmallIcon returns null.
                return _iconSvc.GetIcon("Navigation/IntegrationServerAll24.png");
            }
        }

        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The handler is raised only when at least one subscriber is attached.
        /// </summary>
        private void FirePropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region IDispose Members
        public void Dispose()
        {
            // Remove all registered commands from the suite. That way if the sub-application 
            // is closed but the suite lives on, the user cannot execute this sub-application's 
            // commands.
            _commands.ExpandAll.UnregisterCommand(this.ExpandAllCmd);
            _commands.UnloadProcesses.UnregisterCommand(this.UnloadProcessesCmd);
            _commands.FindInLeftPane.UnregisterCommand(this.FindInLeftPaneCmd);


            // Unsubscribing keeps the aggregator from calling ExecuteRefresh on a disposed
            // presenter.
            _aggregator.GetEvent<OMRUserChangedEvent>().Unsubscribe(ExecuteRefresh);
            _aggregator.GetEvent<OMRServerChangedEvent>().Unsubscribe(ExecuteRefresh);
            ActivationManager.ClearActivationChangedListener(_view);

            // Removes the count panel that the constructor added to the shared header region.
            _regionMgr.Regions[RegionNames.DetailsHeaderExtraContent].Remove(_countPanel);

            // Detaches the view events hooked in the constructor, so the view no longer calls back
            // into this presenter.
            _view.SelectionChanged -= HandleSelectionChanged;
            _view.DefaultAction -= HandleDefaultAction;
            _view.ConnectClicked -= HandleConnect;
        } 


        #endregion
    }
}

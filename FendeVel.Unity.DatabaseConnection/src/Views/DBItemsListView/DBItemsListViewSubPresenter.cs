/*
 * Shows the contents of a selected database connection, catalog or schema as either a table list
 * or a schema/catalog list inside a host view. The contents are loaded on a BackgroundWorker,
 * started by setting Model, by the connection and filter refresh events, or by SetItems with an
 * empty list. Each load builds a DBItemsListPM for the selected entity. The completion handler
 * then either shows a retry view on failure, or fills TableConnectionItems or
 * SchemaConnectionItems, swaps the host content and wires selection handling to the shown list.
 * Selection drives which VisualCommands are enabled and visible, and those commands publish
 * aggregator events. DisposeFromTree unhooks everything and nulls the references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using FendeVel.Framework.Logging;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.Common.Views.ProgressIndicatorView;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.DatabaseConnection.Objects;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.DatabaseConnection.Views.DBInformationListView;
using FendeVel.Unity.DatabaseConnection.Views.SchemasListView;
using FendeVel.Unity.DatabaseConnection.Views.TablesListView;
using FendeVel.Unity.Repository;
using FendeVel.Windows.Forms.FilterConnectionView;
using FendeVel.Windows.Forms.Objects;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using MessageBoxImage=System.Windows.MessageBoxImage;
using Window=System.Windows.Window;
using MessageBox = System.Windows.MessageBox;

namespace FendeVel.Unity.DatabaseConnection.Views.DBItemsListView {
/// <summary>
/// Both list views get this instance as their Model and Commands, so the public item collections
/// and cmd* properties below are what those views bind to and invoke.
/// </summary>
public class DBItemsListViewSubPresenter : IEntityDetailsPresenter, FendeVel.Unity.Common.View.IViewPresenter, INotifyPropertyChanged, IDBItemsListSubPresenter, IDisposable, IHeader {

  #region Fields

  /// <summary>
  /// Logger named after the namespace of the declaring type; it only records, at debug level,
  /// region exceptions that are swallowed.
  /// </summary>
  private readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
  private IDBItemsListView view;
  private ITableItemsListView tablesView;
  private IRegionManager mgrRegion;
  private IIconService svcIcon;
  private IEntity selectedEntity;
  private IUnityContainer container;
  private IDatabaseConnectionService svcDatabase;
  private IEventAggregator eventAggregator;
  /// <summary>
  /// The progress presenter's view is put into the host content while a load started through
  /// SetupAndRunBackgroundWorker runs.
  /// </summary>
  private IProgressIndicatorPresenter _progress;
  /// <summary>
  /// Shown when a load fails. It also serves as the disposal guard: once DisposeFromTree nulls it,
  /// a late worker completion does nothing.
  /// </summary>
  private DBInformationListView.DBInformationListView _retryView;
  /// <summary>
  /// Replaced by a new instance on every load in retryDelegate; the completion handler reads the
  /// loaded entities and the HasTables/HasCatalogs flags from it.
  /// </summary>
  private DBItemsListPM pm;
  private BackgroundWorker bw;
  /// <summary>
  /// Set when a load is requested while the worker is busy; the completion handler consumes it by
  /// starting exactly one more load.
  /// </summary>
  private bool _reloadPending;
  private ISchemasListView _schemaView;
  private IMessageBoxService _svcMessageBox;
  /// <summary>
  /// Label placed in the DetailsHeaderExtraContent region that shows the total item count of the
  /// last load.
  /// </summary>
  private Label _countValue;
  /// <summary>
  /// Becomes true the first time the retry view is shown and is passed to LoadItems on every later
  /// load; no code here sets it back to false.
  /// </summary>
  private bool _isRetry;
  private int _itemCount;
  private object _model;
  private ReadOnlyCollection<ITable> _tableItems;
  private ReadOnlyCollection<IDatabaseContainer> _schemaItems;
  private Visibility _dataFilterVisible;
  private string _dataFilter;
  private IList<ISelectionProvider> _selectionProviders;
  private IList<IEntity> _selectedEntities;
  private IList _selectedItems;
  private IEntity _selectedItem;
  private ReadOnlyCollection<IEntity> _itemList;

  private string _shortName;
  private string _longName;
  private ImageSource _smallIcon;
  private ImageSource _largeIcon;

  #endregion Fields

  /// <summary>
  /// CommandEnablement at the end needs every command to exist, because SetEnabled dereferences its
  /// argument. With no selection yet, it hides the new profile, existing profile, explore and query
  /// commands.
  /// </summary>
  public DBItemsListViewSubPresenter(ITableItemsListView tablesView, ISchemasListView schemaView,
                                     IDBItemsListView dbItemsListView, IEventAggregator eventAggregator,
                                     IRegionManager mgrRegion, IIconService svcIcons, ICommands commands,
                                   IDatabaseConnectionService svcDatabase, IUnityContainer container,
                                     IProgressIndicatorPresenter progress, IMessageBoxService svcMessageBox, DBInformationListView.DBInformationListView retryView) {
    // Assigned first because Print and Refresh are registered into these composite commands
    // further down.
    this.commands = commands;
    svcIcon = svcIcons;
    this.mgrRegion = mgrRegion;
    this.container = container;
    this.svcDatabase = svcDatabase;
    this.eventAggregator = eventAggregator;
    view = dbItemsListView;
    this.tablesView = tablesView;
    this.schemaView = schemaView;
    _svcMessageBox = svcMessageBox;
    // The activation listener on the host view toggles IsActive on all commands in
    // HandleActivationChanged.
    ActivationManager.SetActivationChangedListener((DependencyObject)view, HandleActivationChanged);
    // Stays collapsed until the DataFilter getter computes a filter summary.
    DataFilterVisible = Visibility.Collapsed;

    this.cmdLaunchODBC = new VisualCommand(LaunchOdbc,
                                       FendeVel.Unity.Common.Properties.Resources.CommandsNewODBCConnectionText, svcIcons.GetActionIcon("DatabaseODBCNew16.png"),
                                       FendeVel.Unity.Common.Properties.Resources.CommandsNewODBCConnectionToolTip);
    // Only the ODBC, data hub, refresh, print and clear-credentials commands are enabled here. The
    // rest keep their VisualCommand defaults until SetEnabled or CommandEnablement sets them.
    this.cmdLaunchODBC.IsEnabled = true;
    this.cmdConfigureHub = new VisualCommand(ConfigureHub,
                                       FendeVel.Unity.Common.Properties.Resources.CommandsDataHubText, svcIcons.GetActionIcon("DatabaseNew16.png"),
                                       FendeVel.Unity.Common.Properties.Resources.CommandsDataHubToolTip);
    this.cmdConfigureHub.IsEnabled = true;
    this.cmdExplore = new VisualCommand(LaunchExploreData,
                                        FendeVel.Unity.Common.Properties.Resources.CommandsExploreDataText, svcIcons.GetActionIcon("ExplorationNew16.png"),
                                        FendeVel.Unity.Common.Properties.Resources.CommandsExploreDataToolTip);
    this.cmdNewProfile = new VisualCommand(LaunchNewProfile,
                                           FendeVel.Unity.Common.Properties.Resources.CommandsNewProfileText, svcIcons.GetActionIcon("ProfileNew16.png"),
                                           FendeVel.Unity.Common.Properties.Resources.CommandsProfileNewTableToolTip);
    this.cmdOpenExistingProfile = new VisualCommand(LaunchExistingProfile,
                                                    FendeVel.Unity.Common.Properties.Resources.CommandsProfileTableText,
                                                    svcIcons.GetActionIcon("Profile16.png"),
                                                    FendeVel.Unity.Common.Properties.Resources.CommandsProfileTableToolTip);
    // The existing-profile command starts collapsed; it is only shown once a selection qualifies
    // for it.
    this.cmdOpenExistingProfile.Visibility = Visibility.Collapsed;
    this.cmdEditTable = new VisualCommand(LaunchOpenTable, FendeVel.Unity.Common.Properties.Resources.CommandsEditTableText, svcIcons.GetActionIcon("Open16.png"),
                                          FendeVel.Unity.Common.Properties.Resources.CommandsOpenToolTip);
    this.cmdRefresh = new VisualCommand(RefreshDataHandler, FendeVel.Unity.Common.Properties.Resources.CommandsRefreshText,
                                        svcIcon.GetActionIcon("Refresh16.png"),
                                        FendeVel.Unity.Common.Properties.Resources.CommandsRefreshToolTip);
    this.cmdRefresh.IsEnabled = true;

    this.cmdPrint = new VisualCommand(PrintConnection, FendeVel.Unity.Common.Properties.Resources.CommandsPrintText, svcIcons.GetActionIcon("Print16.png"),
                                      FendeVel.Unity.Common.Properties.Resources.CommandsPrintToolTip);
    this.cmdPrint.IsEnabled = true;

    this.cmdFind = new VisualCommand(FindInData, FendeVel.Unity.Common.Properties.Resources.CommandsFindInDataText, svcIcons.GetActionIcon("FindIn16.png"),
                                     FendeVel.Unity.Common.Properties.Resources.CommandsFindInDataTooltip);

    this.cmdQueryTable = new VisualCommand(QueryTable, FendeVel.Unity.Common.Properties.Resources.CommandsQueryTableText,
                                           svcIcons.GetActionIcon("QueryNew16.png"),
                                           FendeVel.Unity.Common.Properties.Resources.CommandsQueryTableToolTip);

    this.cmdClearCachedCredentials = new VisualCommand(ClearCachedCredentials, FendeVel.Unity.Common.Properties.Resources.CommandsClearCachedCredentialsText);
    this.cmdClearCachedCredentials.IsEnabled = true;

    // The header defaults to the table icon and title until SetSelectedItem replaces them with the
    // entity's name and type icon.
    tablesView.Icon = svcIcon.GetTypeIcon("Table");
    tablesView.Title = Resources.Table;
    SmallIcon = tablesView.Icon;
    LargeIcon = tablesView.Icon;
    ShortName = tablesView.Title;
    LongName = tablesView.Title;

    // The same instance is also stored in the schemaView property from the assignment above; both
    // names refer to one view.
    this._schemaView = schemaView;
    // A double-click in either list goes to HandleDoubleClick, which opens tables or publishes a
    // FindInData request.
    this._schemaView.ConnectionClicked += HandleDoubleClick;
    this._schemaView.Model = this;

    tablesView.ConnectionClicked += HandleDoubleClick;
    tablesView.Icon = svcIcon.GetTypeIcon("Table");
    view.IsVisibleChanged += HandleIsVisibleChanged;

    _selectionProviders = new List<ISelectionProvider>();
    _selectedEntities = new List<IEntity>();

    this._progress = progress;
    // The load cannot be cancelled, so the progress indicator is indeterminate and has no cancel
    // button.
    this._progress.IsIndeterminate = true;
    this._progress.Title = Resources.FilterDialogRetrievingContents;
    this._progress.CancelButtonVisibility = System.Windows.Visibility.Collapsed;

    this._retryView = retryView;
    this._countValue = new Label();

    // Puts the count label into the header region before the shared commands are registered.
    this.SetupRegions();
    // Registering in the shared Print and Refresh composite commands lets global print and refresh
    // reach this presenter. DisposeFromTree unregisters them again.
    this.commands.Print.RegisterCommand(cmdPrint);
    this.commands.Refresh.RegisterCommand(cmdRefresh);

    // The third argument keeps a strong subscriber reference, so the aggregator keeps this
    // presenter alive until DisposeFromTree unsubscribes. Handlers are marshalled to the UI
    // thread.
    eventAggregator.GetEvent<DatabaseConnectionsRefreshEvent>().Subscribe(DatabaseConnectionRefreshEvent,
                                                                        ThreadOption.UIThread, true);
    eventAggregator.GetEvent<FilterConnectionRefreshEvent>().Subscribe(FilterRefreshEvent,
                                                                       ThreadOption.UIThread, true);
    this.CommandEnablement(false, false);
  }

  /// <summary>
  /// Only hiding is handled here: when the new value is false or not a bool, the count label is
  /// deactivated. Reactivation happens through SetupRegions, called by the View getter and
  /// SetItems. Any region exception is logged and ignored.
  /// </summary>
  private void HandleIsVisibleChanged(object src, DependencyPropertyChangedEventArgs e) {
    try {
      if (!(e.NewValue is bool) || ((bool)e.NewValue) == false) {
        mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Deactivate(_countValue);
      }
    }
    catch (Exception ex) {
      log.Debug(ex.Message);
    }
  }

  /// <summary>
  /// Tears the presenter down so it cannot be used again. Commands are unregistered before the
  /// commands reference is cleared, and event subscriptions and view handlers are detached before
  /// the views are released. Each step is guarded by a null check or a try block, so a second call
  /// passes through without throwing.
  /// </summary>
  public void DisposeFromTree() {
    if (view != null) {
      ActivationManager.ClearActivationChangedListener((DependencyObject)view);
    }
    if (pm != null) {
      pm.Dispose();
      pm = null;
    }
    if (commands != null) {
      commands.Print.UnregisterCommand(cmdPrint);
      commands.Refresh.UnregisterCommand(cmdRefresh);
      cmdPrint = null;
      cmdRefresh = null;
      commands = null;
    }
    cmdLaunchODBC = null;
    cmdConfigureHub = null;
    cmdExplore = null;
    cmdNewProfile = null;
    cmdOpenExistingProfile = null;
    cmdEditTable = null;
    cmdRefresh = null;
    cmdPrint = null;
    cmdFind = null;
    cmdQueryTable = null;
    cmdClearCachedCredentials = null;
    try {
      // A failure here is logged at debug level and ignored, so the rest of the teardown still
      // runs.
      mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Remove(_countValue);
    }
    catch (Exception ex) {
      log.Debug(ex.Message);
    }
    if (eventAggregator != null) {
      eventAggregator.GetEvent<FilterConnectionRefreshEvent>().Unsubscribe(FilterRefreshEvent);
      eventAggregator.GetEvent<DatabaseConnectionsRefreshEvent>().Unsubscribe(DatabaseConnectionRefreshEvent);
      eventAggregator = null;
    }
    if (tablesView != null) {
      tablesView.SelectionChanged -= HandleSelection;
      tablesView.ConnectionClicked -= HandleDoubleClick;
      tablesView.Commands = null;
      tablesView = null;
    }
    if (_schemaView != null) {
      _schemaView.ConnectionClicked -= HandleDoubleClick;
      _schemaView.ConnectionClicked -= HandleDoubleClick;
      _schemaView.Commands = null;
      _schemaView = null;
    }
    TableConnectionItems = null;
    SchemaConnectionItems = null;
    view = null;
    svcIcon = null;
    selectedEntity = null;
    SelectedItem = null;
    svcDatabase = null;
    _progress = null;
    _retryView = null;
    bw = null;
    _svcMessageBox = null;
    
  }
  /// <summary>
  /// Same teardown as DisposeFromTree, so disposing through either path is equivalent.
  /// </summary>
  public void Dispose() {
    DisposeFromTree();
  }
  #region Commands

  #region Actions

  /// <summary>
  /// Does not start the worker. It only prepares a fresh one if none is busy and asks the databases
  /// tree to refresh for the current entity; the load itself starts when a refresh subscription or
  /// the Model setter calls RunBackgroundWorker. After disposal it returns at once.
  /// </summary>
  private void RefreshDataHandler() {
    if (eventAggregator == null) return;
    SetupBackgroundWorker();
    eventAggregator.GetEvent<RefreshDatabasesTree>().Publish(this.selectedEntity);
  }

  /// <summary>
  /// Requires a non-null item, since its Type is read right away. The empty if block only evaluates
  /// the DataFilter getter, which recomputes _dataFilter and DataFilterVisible as a side effect.
  /// retryDelegate calls this on the worker thread when no entity was set yet.
  /// </summary>
  public void SetSelectedItem(IEntity item) {
    selectedEntity = item;
    SetupHeaderInfo(item.Type, item.Name);
    CommandEnablement(false, false);
    if (DataFilter != null) { }
  }

  /// <summary>
  /// Both header names get the entity name. The type is matched case-sensitively against a fixed
  /// set: for example "Schema" selects Types/Schema16.png and Types/Schema24.png. An unmatched type
  /// leaves the previous icons in place, and a null type throws.
  /// </summary>
  private void SetupHeaderInfo(string type, string name) {
    ShortName = name;
    LongName = name;
    if (type.Equals("ODBC")) {
      SmallIcon = svcIcon.GetIcon("Types/ODBC16.png");
      LargeIcon = svcIcon.GetIcon("Types/ODBC24.png");
      return;
    }
    if (type.Equals("DFTK")) {
      SmallIcon = svcIcon.GetIcon("Types/DFTK16.png");
      LargeIcon = svcIcon.GetIcon("Types/DFTK24.png");
      return;
    }
    if (type.Equals("Catalog")) {
      SmallIcon = svcIcon.GetIcon("Types/Catalog16.png");
      LargeIcon = svcIcon.GetIcon("Types/Catalog24.png");
      return;
    }
    if (type.Equals("Schema")) {
      SmallIcon = svcIcon.GetIcon("Types/Schema16.png");
      LargeIcon = svcIcon.GetIcon("Types/Schema24.png");
      return;
    }
    if (type.Equals("HDSN")) {
      SmallIcon = svcIcon.GetIcon("Types/HDSN16.png");
      LargeIcon = svcIcon.GetIcon("Types/HDSN24.png");
      return;
    }
    if (type.Equals("GARRETRA")) {
      SmallIcon = svcIcon.GetIcon("Types/GARRETRA16.png");
      LargeIcon = svcIcon.GetIcon("Types/GARRETRA24.png");
      return;
    }
    if (type.Equals("CUSTOM")) {
      SmallIcon = svcIcon.GetIcon("Types/CUSTOM16.png");
      LargeIcon = svcIcon.GetIcon("Types/CUSTOM24.png");
      return;
    }
    if (type.Equals("LDSN")) {
      SmallIcon = svcIcon.GetIcon("Types/LDSN16.png");
      LargeIcon = svcIcon.GetIcon("Types/LDSN24.png");
      return;
    }
    if (type.Equals("TKOD")) {
      SmallIcon = svcIcon.GetIcon("Types/TKOD16.png");
      LargeIcon = svcIcon.GetIcon("Types/TKOD24.png");
      return;
    }
  }

  /// <summary>
  /// Raises PropertyChanged, so bindings to the count refresh after each load or SetItems call.
  /// </summary>
  public int ItemCount {
    get { return _itemCount; }
    set {
      _itemCount = value;
      OnPropertyChanged("ItemCount");
    }
  }

  /// <summary>
  /// Every assignment, even of the same value, shows the progress view and starts a load, or marks
  /// one pending. When no entity is selected yet, retryDelegate reads the selected item from this
  /// value as a DBItemsListViewPresenter.
  /// </summary>
  public object Model {
    get {
      return _model;
    }
    set {
      _model = value;
      SetupAndRunBackgroundWorker(this, null);
    }
  }

  /// <summary>
  /// Has the RoutedEventHandler signature so it can be attached directly to the retry button's
  /// Click event.
  /// </summary>
  private void SetupAndRunBackgroundWorker(object sender, System.Windows.RoutedEventArgs eventArgs) {
    view.Content = _progress.View;
    RunBackgroundWorker();
  }

  /// <summary>
  /// Creates a fresh BackgroundWorker when none is busy, because a BackgroundWorker cannot be
  /// restarted while it is busy. A busy instance is kept, so only one load runs at a time.
  /// </summary>
  private void SetupBackgroundWorker() {
    if (bw != null && bw.IsBusy) return;
    bw = new BackgroundWorker();
    bw.DoWork += bw_DoWork;
    bw.RunWorkerCompleted += bw_RunWorkerCompleted;
  }

  /// <summary>
  /// Starts a load, or marks one as pending while a load is still running. The completed handler
  /// then starts the pending load.
  /// </summary>
  private void RunBackgroundWorker() {
    if (bw != null && bw.IsBusy) {
      _reloadPending = true;
      return;
    }
    SetupBackgroundWorker();
    bw.RunWorkerAsync();
  }

  /// <summary>
  /// Runs on the worker thread. The exception is caught and stored in Result, so
  /// RunWorkerCompletedEventArgs.Error stays null and reading Result in the completion handler does
  /// not throw.
  /// </summary>
  private void bw_DoWork(object sender, DoWorkEventArgs e) {
    try {
      retryDelegate();
    }
    catch (Exception ex) {
      e.Result = ex;
    }
  }

  /// <summary>
  /// Each call creates a new DBItemsListPM and loads it, passing whether this is a retry. When no
  /// entity was found, pm keeps its earlier value and nothing is loaded.
  /// </summary>
  private void retryDelegate() {
    try {
      if (selectedEntity == null) {
        SetSelectedItem((Model as DBItemsListViewPresenter).SelectedItem);
      }
      if (selectedEntity != null) {
        pm = new DBItemsListPM(svcDatabase, selectedEntity);
        pm.LoadItems(_isRetry);
      }
    }
    catch (Exception ex) {
      throw ex;
    }
  }

  /// <summary>
  /// Raised through the synchronization context that was current when RunWorkerAsync was called, so
  /// the view updates below run on the thread that started the load.
  /// </summary>
  private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs error) {
    
    // _retryView is nulled only by DisposeFromTree, so a completion that arrives after disposal is
    // dropped here.
    if (this._retryView == null) {
      return;
    }
    // A pending request wins over this result: the result is discarded and one new load starts.
    // For example, two refresh events arriving during one load lead to a single extra load.
    if (_reloadPending) {
      _reloadPending = false;
      RunBackgroundWorker();
      return;
    }
    // On failure, the retry view first shows the exception's ToString. The loop then walks the
    // inner exceptions. While pm is still null, an Unknown data access error replaces the detail
    // with that inner message, and a user cancel changes the title to logon cancelled. The deepest
    // matching exception is applied last.
    if (error.Result != null) {
      string title = error.Result.ToString();
      this._retryView.DetailMsg = title ;
      this._retryView.Title = Resources.TestConnectionFailed;
      this.SetupAndShowRetryView();
      Exception Ex = (Exception)error.Result;
      while (Ex.InnerException != null) {
        Ex = Ex.InnerException;
        if (Ex is DFDataAccessException) {
          if (((DFDataAccessException)Ex).ErrorType == DFErrorTypes.Unknown) {
            if (this.pm == null) {
              this._retryView.Title = Resources.TestConnectionFailed;
              this._retryView.DetailMsg = Ex.Message;
              this.SetupAndShowRetryView();
            }
          }
          else if (((DFDataAccessException)Ex).ErrorType == DFErrorTypes.UserCancel){
            if (this.pm == null) {
              this._retryView.Title = Resources.FilterDialogLogonCancelled;
              this.SetupAndShowRetryView();
            }
          }
        }
      }
      
    }
    // A failed load stops here, even when it leaves pm non-null, so the retry view stays shown.
    if (error.Result != null || pm == null) {
      return;
    }
    // A null list leaves the host content as it was and changes no commands.
    IList<IEntity> list = this.pm.GetEntityList();
    if (list == null) {
      return;
    }
    // Every selection-based command is hidden first because the previous selection no longer
    // applies; the edit-table command comes back only for table results.
    SetEnabled(this.cmdExplore, false);
    SetEnabled(this.cmdNewProfile, false);
    SetEnabled(this.cmdOpenExistingProfile, false);
    SetEnabled(this.cmdEditTable, false);
    SetEnabled(this.cmdFind, false);
    SetEnabled(this.cmdQueryTable, false);

    if (this.pm.HasTables == true) {
      // Entities are converted with as, so any entry that is not an ITable is stored as null in
      // the collection.
      var tabs = new List<ITable>();
      foreach (var entity in list) {
        tabs.Add(entity as ITable);
      }
      TableConnectionItems = new ReadOnlyCollection<ITable>(tabs);
      SetEnabled(this.cmdEditTable, true);
    }
    else {
      var tabs = new List<IDatabaseContainer>();
      foreach (var entity in list) {
        tabs.Add(entity as IDatabaseContainer);
      }
      SchemaConnectionItems = new ReadOnlyCollection<IDatabaseContainer>(tabs);
    }

    // Table branch: the list becomes the host content, the count label is updated, and the
    // selection subscription moves from the schema list to the table list. Example: 12 tables give
    // the label the resource text followed by " 12".
    if (this.pm.HasTables == true) {
        this.SetEnabled(this.cmdFind, false);
      view.Content = tablesView;
      tablesView.Model = this;
      ItemCount = TableConnectionItems.Count;
      _countValue.Content = Resources.DatabaseConnectionsGridViewTotalCount + " " + ItemCount;
      tablesView.Commands = this;
      HasTables = true;
      _schemaView.SelectionChanged -= HandleSelection;
      tablesView.SelectionChanged += HandleSelection;
      ActivationManager.SetActivationChangedListener((DependencyObject)_schemaView, null);
      ActivationManager.SetActivationChangedListener((DependencyObject)view, HandleActivationChanged);
    }
    else {
      this.SetEnabled(this.cmdFind, false);
      view.Content = this._schemaView;
      this._schemaView.Model = this;
      // The pm's HasCatalogs flag chooses the catalog icon; otherwise the schema icon is used.
      if (this.pm.HasCatalogs) {
        this._schemaView.Icon = svcIcon.GetTypeIcon("Catalog");
      }
      else {
        this._schemaView.Icon = svcIcon.GetTypeIcon("Schema");
      }
      this._schemaView.Commands = this;
      this.tablesView.SelectionChanged -= HandleSelection;
      this._schemaView.SelectionChanged += HandleSelection;
      // The host view's listener is cleared and then set again, so only HandleActivationChanged is
      // attached to it.
      ActivationManager.SetActivationChangedListener((DependencyObject)view, null);
      ActivationManager.SetActivationChangedListener((DependencyObject)view, HandleActivationChanged);
      ItemCount = SchemaConnectionItems.Count;
      _countValue.Content = Resources.DatabaseConnectionsGridViewTotalCount +" " + ItemCount;
    }
  }
  #endregion
  #endregion

  #region Events
  /// <summary>
  /// Standard change notification; it does nothing while no handler is attached.
  /// </summary>
  private void OnPropertyChanged(string propertyName) {
    if (PropertyChanged != null)
      PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
  }
  #endregion

  /// <summary>
  /// Each handler is removed before it is added, so showing the retry view repeatedly keeps a
  /// single Click handler per button. Retry reruns the load through SetupAndRunBackgroundWorker,
  /// which shows the progress view first. Later loads are flagged as retries.
  /// </summary>
  private void SetupAndShowRetryView() {
    this._retryView.RetryButtonString = Resources.FilterDialogStringRetry;
    this._retryView.retryButton.Click -= SetupAndRunBackgroundWorker;
    this._retryView.retryButton.Click += SetupAndRunBackgroundWorker;
    this._retryView.detailsButton.Click -= DetailsButtonClicked;
    this._retryView.detailsButton.Click += DetailsButtonClicked;
    this.view.Content = this._retryView;
    this._isRetry = true;
  }

  /// <summary>
  /// Shows the stored detail text in an error message box, wrapped at 80 characters.
  /// </summary>
  private void DetailsButtonClicked(object sender, System.Windows.RoutedEventArgs eventArgs) {
    this._svcMessageBox.Show(this._retryView.DetailMsg.WrapString(80),
                             Resources.ConnectionErrorMessage, MessageBoxButton.OK, MessageBoxImage.Error);
  }
  /// <summary>
  /// Does nothing without a selection. Tables are opened through LaunchOpenTable; containers and
  /// connections publish FindInDataEvent with their PathURI. The container test comes first, so an
  /// object that is both uses the container path. Any other entity type publishes a null URI.
  /// </summary>
  private void HandleDoubleClick(object src, DefaultActionEventArgs e) {
    if (this.SelectedItem != null) {
      IDataURI dURI = null;
      if (this.SelectedItem is IDatabaseContainer) {
        dURI = (this.SelectedItem as IDatabaseContainer).PathURI;
      }
      else if (this.SelectedItem is IDatabaseConnection) {
        dURI = (this.SelectedItem as IDatabaseConnection).PathURI;
      }
      else if (this.SelectedItem is ITable) {
        LaunchOpenTable();
        return;
      }
      eventAggregator.GetEvent<FindInDataEvent>().Publish(dURI);
    }
  }

  #region ITableItemsListSubPresenter Members

  /// <summary>
  /// Plain property without change notification; the lists pick up new items when their Model is
  /// set to this presenter after the assignment.
  /// </summary>
  public ReadOnlyCollection<ITable> TableConnectionItems {
    get { return _tableItems; }
    set { _tableItems = value; }
  }

  public ReadOnlyCollection<IDatabaseContainer> SchemaConnectionItems {
    get { return _schemaItems; }
    set { _schemaItems = value; }
  }
  #endregion

  /// <summary>
  ///   Handles the setting of the available commands in UI.
  /// </summary>
  private void HandleActivationChanged(object src, ActivationChangedEventArgs e) {
    this.cmdExplore.IsActive = e.IsActive;
    this.cmdNewProfile.IsActive = e.IsActive;
    this.cmdOpenExistingProfile.IsActive = e.IsActive;
    this.cmdEditTable.IsActive = e.IsActive;
    this.cmdPrint.IsActive = e.IsActive;
    this.cmdFind.IsActive = e.IsActive;
    this.cmdRefresh.IsActive = e.IsActive;
    this.cmdQueryTable.IsActive = e.IsActive;
    this.cmdClearCachedCredentials.IsActive = e.IsActive;
    this.cmdLaunchODBC.IsActive = e.IsActive;
    this.cmdConfigureHub.IsActive = e.IsActive;
    // On activation, the HandleSelection subscription moves to whichever list is the host view's
    // current content. Nothing is changed when the source is not the host view.
    if (e.IsActive) {
      if (src is IDBItemsListView) {
        IDBItemsListView dBItemsListView = src as IDBItemsListView;
        if (dBItemsListView.Content is ISchemasListView) {
          this.tablesView.SelectionChanged  -= HandleSelection;
          this._schemaView.SelectionChanged += HandleSelection;
        }
        else if (dBItemsListView.Content is ITableItemsListView) {
          this._schemaView.SelectionChanged -= HandleSelection;
          this.tablesView.SelectionChanged += HandleSelection;
        }
    }
    }
  }

  /// <summary>
  /// Parents the ODBC Data Source Administrator dialog to the window hosting the visible list, or
  /// to the main window if none is found. The databases tree is refreshed only when the dialog call
  /// reports success. Without a loaded pm, the schema list's window is used.
  /// </summary>
  private void LaunchOdbc() {
    Window window = null;
    if (pm != null && pm.HasTables == true) {
      window = tablesView.GetParentWindow;
    }
    else {
      window = _schemaView.GetParentWindow;
    }
    if (window == null) {
      window = System.Windows.Application.Current.MainWindow;
    }
    // WindowInteropHelper yields the native handle of the WPF window, which becomes the owner of
    // the native dialog.
    var hwnd = new WindowInteropHelper(window).Handle;
    // Publishing null asks for a refresh of the whole databases tree rather than of one entity.
    if (ManageDatasources(hwnd)) eventAggregator.GetEvent<RefreshDatabasesTree>().Publish(null);
  }

  /// <summary>
  /// P/Invoke into the ODBC installer library; the native call shows the ODBC administrator dialog
  /// and returns its result as a BOOL.
  /// </summary>
  [DllImport("ODBCCP32.dll")]
  static extern bool SQLManageDataSources(IntPtr hwnd);

  /// <summary>
  /// Public wrapper around the native call; it returns the native result unchanged.
  /// </summary>
  public bool ManageDatasources(IntPtr hwnd) {
    return SQLManageDataSources(hwnd);
  }

  /// <summary>
  /// Asks the data hub configuration handler, through the aggregator, to open.
  /// </summary>
  private void ConfigureHub() {
    eventAggregator.GetEvent<ConfigureDataHubEvent>().Publish(true);
  }
  /// <summary>
  /// A DataHubDsnConnectionObject is true. A DatabaseContainerObject is true only when its DBase is
  /// one. A Table is true only when its database type is FedSvrDsn or FedSvrTable. An ODBC
  /// DatabaseConnectionObject is false. Anything else, including null, is true.
  /// </summary>
  private bool isFedServerObject(object item) {
    if (item is DataHubDsnConnectionObject) {
      return true;
    }
    else if (item is DatabaseContainerObject) {
      if ((item as DatabaseContainerObject).DBase is DataHubDsnConnectionObject) {
        return true;
      }
      return false;
    }
    else if (item is Table) {
      Table tInfo = item as Table;
      if (tInfo.Database.DbConnectionDetailColType == DatabaseConnectionDetailTypes.FedSvrDsn ||
          tInfo.Database.DbConnectionDetailColType == DatabaseConnectionDetailTypes.FedSvrTable) {
        return true;
      }
      return false;
    }
    if (item is DatabaseConnectionObject &&
        ((DatabaseConnectionObject)item).DbConnectionDetailColType ==
        DatabaseConnectionDetailTypes.Odbc) {
      return false;
    }
    return true;
  }

  #region Permissions
  /// <summary>
  /// Always hides new profile, existing profile, explore and query first, then stops if nothing is
  /// selected. With a selection, explore is shown and new profile and query follow isTable.
  /// Existing profile is shown only for a single profiled ITable. Example: one unprofiled table
  /// with isTable true shows edit, new profile, query and explore. The active argument is not read.
  /// </summary>
  private void CommandEnablement(bool isTable, bool active) {
    SetEnabled(this.cmdNewProfile, false);
    SetEnabled(this.cmdOpenExistingProfile, false);
    SetEnabled(cmdExplore, false);
    SetEnabled(cmdQueryTable, false);
    if (this.SelectedItem == null){ 
      return;
    }
    if (SelectedItem is ITable) {
      SetEnabled(cmdEditTable, true);
    }
    SetEnabled(this.cmdNewProfile, isTable);
    SetEnabled(this.cmdQueryTable, isTable);
    SetEnabled(cmdExplore, true);
    if (SelectedItem is ITable) {
      if (SelectedItems != null && SelectedItems.Count == 1) {
        if ((SelectedItem as ITable).TableProfiled) {
          SetEnabled(this.cmdOpenExistingProfile, true);
        }
        else {
          SetEnabled(this.cmdOpenExistingProfile, false);
        }
      }
      SetEnabled(cmdExplore, true);
    }
  }

  /// <summary>
  /// Ties visibility to enablement, so a disabled command is collapsed rather than greyed out.
  /// Passing a null command throws, which is the case for every command after DisposeFromTree.
  /// </summary>
  private void SetEnabled(VisualCommand vcmd, bool enabled) {
    vcmd.IsEnabled = enabled;
    if (enabled) {
      vcmd.Visibility = Visibility.Visible;
    }
    else {
      vcmd.Visibility = Visibility.Collapsed;
    }
  }
  #endregion

  #region Launchers

  /// <summary>
  /// Requires the primary selection to be a table and then opens every table in SelectedItems,
  /// skipping other items. A table whose Columns is null is refreshed through the table service
  /// first, so the opened entity has its columns.
  /// </summary>
  private void LaunchOpenTable() {
    if (SelectedItem != null && SelectedItem is ITable) {
      foreach (var selected in SelectedItems) {
        if (selected is ITable) {
          if ((selected as ITable).Columns == null) {
            svcDatabase.getTableService().Refresh(selected as ITable);
          }
          eventAggregator.GetEvent<OpenEntityEvent>().Publish(selected as ITable);
        }
      }
    }
  }

  /// <summary>
  /// The kind is chosen from SelectedItem for tables but from SelectedItems[0] for containers.
  /// Federation tables are replaced by EnhanceFederationDsnTable, and federation containers by
  /// EnhanceFederationObject. The default name appends " DataExploration" to the primary item's
  /// name: for example "Sales" gives "Sales DataExploration".
  /// </summary>
  private void LaunchExploreData() {
    if (SelectedItems != null && SelectedItems.Count > 0) {
      IList<ITable> tables = new List<ITable>();
      if (SelectedItem is ITable) {
        foreach (var selected in SelectedItems) {
          if (selected is ITable) {
            var table = selected as ITable;
            if (table.Database != null) {
              if (table.Database.DbConnectionDetailColType == DatabaseConnectionDetailTypes.FedSvrTable) {
                tables.Add(this.svcDatabase.EnhanceFederationDsnTable(table));
              }
              else {
                tables.Add(selected as ITable);
              }
            }
            else {
              tables.Add(selected as ITable);
            }
          }
        }
        CreateInitializedEntityEventArgs e = new CreateInitializedEntityEventArgs();
        e.Type = "DataExploration";
        e.Data = tables;
        e.DefaultName = SelectedItem.Name +" DataExploration";
        eventAggregator.GetEvent<CreateInitializedEntityEvent>().Publish(e);
      }
      else if (SelectedItems[0] is IDatabaseContainer) {
        IList<IDatabaseContainer> container = new List<IDatabaseContainer>();
        foreach (var selected in SelectedItems) {
          if (selected is IDatabaseContainer) {
            var contain = selected as IDatabaseContainer;
            if (this.svcDatabase.IsFederationContainer(contain)) {
              container.Add(this.svcDatabase.EnhanceFederationObject(selected as IDatabaseContainer));  
            }
            else {
              container.Add(selected as IDatabaseContainer);
            }
          }
        }
        CreateInitializedEntityEventArgs e = new CreateInitializedEntityEventArgs();
        e.Type = "DataExploration";
        e.Data = container;
        e.DefaultName = SelectedItem.Name + " DataExploration";
        eventAggregator.GetEvent<CreateInitializedEntityEvent>().Publish(e);
      }
    }
  }

  /// <summary>
  /// Collects tables only when the primary selection is a table, enhancing FedSvrTable tables as in
  /// LaunchExploreData. Nothing is published when no table was collected, for example for a
  /// container selection. The default name is the primary item's name plus " Profile".
  /// </summary>
  private void LaunchNewProfile() {
    IList<ITable> tables = new List<ITable>();
    if(SelectedItems != null){
        if (SelectedItem is ITable){
            foreach (ITable selected in this.SelectedItems){
                ITable table = selected as ITable;
                if (table.Database != null){
                    if (table.Database.DbConnectionDetailColType == DatabaseConnectionDetailTypes.FedSvrTable){
                        tables.Add(this.svcDatabase.EnhanceFederationDsnTable(table));
                    }
                    else{
                        tables.Add(selected);
                    }
                }
                else{
                    tables.Add(selected);
                }
            }
        }
        if (tables.Count > 0){
            CreateInitializedEntityEventArgs e = new CreateInitializedEntityEventArgs();
            e.Type = "ProfileJob";
            e.Data = tables;
            e.DefaultName = SelectedItem.Name + " Profile";
            eventAggregator.GetEvent<CreateInitializedEntityEvent>().Publish(e);
        }
    }
    
  }

  /// <summary>
  /// Uses only the primary selection. The service returns whether a most recent profile report
  /// exists and gives its URL through the out parameter; when it returns false, nothing is opened.
  /// </summary>
  private void LaunchExistingProfile() {
    if (SelectedItem != null && SelectedItem is ITable) {
      var table = SelectedItem as ITable;
      if (table.Database != null && table.Database.DbConnectionDetailColType == DatabaseConnectionDetailTypes.FedSvrTable) {
        table = this.svcDatabase.EnhanceFederationDsnTable(table);
      }
      PathURL url = null;
      if (this.svcDatabase.getTableService().GetMostRecentProfileReport(table, out url)) {
        OpenAndInitializeEntityEventArgs e = new OpenAndInitializeEntityEventArgs();
        e.Type = "ProfileJob";
        e.Data = table;
        e.EntityURL = url;
        eventAggregator.GetEvent<OpenAndInitializeEntityEvent>().Publish(e);
      }
    }
  }

  /// <summary>
  /// Publishes whatever the primary selection is, table or container, as the data for a new
  /// XMLSQLQuery entity.
  /// </summary>
  private void QueryTable() {
    if (SelectedItem != null){
      CreateInitializedEntityEventArgs e = new CreateInitializedEntityEventArgs();
      e.Type = "XMLSQLQuery";
      e.Data = this.SelectedItem;
      e.DefaultName = SelectedItem.Name + " Query";
      eventAggregator.GetEvent<CreateInitializedEntityEvent>().Publish(e);
    }
  }

  /// <summary>
  /// The selection is passed with as, so subscribers receive null when the selected entity does not
  /// implement IDatabaseConnection.
  /// </summary>
  private void ClearCachedCredentials() {
    if (this.SelectedItem != null){
      var evt = eventAggregator.GetEvent<ClearCachedCredentialsEvent>();
      evt.Publish(SelectedItem as IDatabaseConnection);
    }
  }

  /// <summary>
  /// Prints the list that matches the selection type, otherwise the host view's own visual. The
  /// user may choose a page range, and printing happens only when the dialog returns true.
  /// </summary>
  private void PrintConnection() {
    var visualToPrint = view.VisualToPrint;
      if (this.SelectedItem != null) {
      if (this.SelectedItem is ITable) {
          visualToPrint = this.tablesView.VisualToPrint;
      }
      else if (this.SelectedItem is IDatabaseContainer) {
          visualToPrint = this._schemaView.VisualToPrint;
      }
    }
    
    if (visualToPrint != null) {
      PrintDialog printDialog = new PrintDialog();
      printDialog.UserPageRangeEnabled = true;
      if (printDialog.ShowDialog() == true) {
        printDialog.PrintVisual(visualToPrint, "PrintConnection");
      }
    }
  }

  /// <summary>
  /// Tests the concrete Table class and treats every other selection as an IDatabaseContainer. A
  /// request is published only when a path is found.
  /// </summary>
  private void FindInData() {
    if (this.SelectedItem == null)
      return;
    IDataURI dataPath;
    if (this.SelectedItem is Table) {
      dataPath = (this.SelectedItem as ITable).PathURI;
    }
    else {
      dataPath = (this.SelectedItem as IDatabaseContainer).PathURI;
    }
    if (dataPath != null)
      eventAggregator.GetEvent<FindInDataEvent>().Publish(dataPath);
  }
  #endregion


  /// <summary>
  /// SelectedItems is assigned first: its setter shows or hides find, new profile and existing
  /// profile by selection count. CommandEnablement runs afterwards and overrides the profile
  /// commands. Example: three tables leave find hidden but show new profile. A selection of any
  /// other type only updates SelectedItems.
  /// </summary>
  private void HandleSelection(object src, SelectionEventArgs e) {
    object selected = e.SelectedItem;
    this.SelectedItems = e.SelectedItems;
    if (selected is ITable) {
      this.SelectedItem = selected as IEntity;
      this.CommandEnablement(true, true);
    }
    else if (selected is IDatabaseContainer) {
      this.SelectedItem = selected as IEntity;
      this.CommandEnablement(false, true);
    }
  }

  #region Properties

  /// <summary>
  /// True only while the current entity is a DataHubConnectionObject; every other entity, and no
  /// entity, gives false.
  /// </summary>
  public bool IsCatalogVisible {
    get {
      if (this.selectedEntity is DataHubConnectionObject) {
        return true;
      }
      return false;
    }
 }
  #endregion

  #region Event Handling
  /// <summary>
  /// The entity is cast with as, so a container entity becomes null and retryDelegate later falls
  /// back to the Model's selected item. Assigning DataFilter only raises PropertyChanged, so
  /// bindings re-read the computed summary.
  /// </summary>
  public void DatabaseConnectionRefreshEvent(IEntity entity) {
    selectedEntity = (entity as IDatabaseConnection);
    DataFilter = "";
    RunBackgroundWorker();
  }
  /// <summary>
  /// Same steps as the connection refresh handler, triggered by a filter change instead.
  /// </summary>
  public void FilterRefreshEvent(IEntity entity) {
    selectedEntity = (entity as IDatabaseConnection);
    DataFilter = "";
    RunBackgroundWorker();
  }
  /// <summary>
  /// Any stored value other than Visible reads as Collapsed; for example Hidden is reported as
  /// Collapsed. There is no change notification.
  /// </summary>
  public Visibility DataFilterVisible {
    get {
      if (_dataFilterVisible == Visibility.Visible) {
        return Visibility.Visible;
      }
      return Visibility.Collapsed;
    }
    set {
      _dataFilterVisible = value;
    }
  }

  /// <summary>
  /// Builds a readable summary in one of three cases: a saved non-empty filter, a saved empty
  /// filter shown as "none" and hidden, or no saved filter, where application defaults are shown.
  /// Each segment ends with "|". Reading the getter also updates _dataFilter and DataFilterVisible.
  /// The setter ignores its value.
  /// </summary>
  public string DataFilter {
    get {
      if (selectedEntity != null) {
        DatabaseConnectionFilterService svcFilter = new DatabaseConnectionFilterService();
        IDatabaseConnection entity;
        if (selectedEntity is IDatabaseContainer) {
          entity = (selectedEntity as IDatabaseContainer).DBase;
        }
        else {
          entity = (selectedEntity as IDatabaseConnection);
        }
        if (svcFilter.IsFilterDefined(entity)) {
          var filter = svcFilter.GetFilterObject(entity);
          if (!filter.IsEmptyFilterDefined) {
            var filtertext = new StringBuilder();
            if (filter.IsTableFilterChecked) {
              // The table part appears only when a prefix, substring or suffix is set. A
              // TableFilter of 0 uses the include text and any other value the exclude text.
              // Example: include with prefix "ABC" gives include text, prefix text, "ABC",
              // separator, "| ".
              if (filter.TablePrefix.Length > 0 ||
                  filter.TableSubstring.Length > 0 ||
                  filter.TableSuffix.Length > 0) {
                if (filter.TableFilter == 0) {
                  filtertext.Append(Resources.TableIncludeText);
                }
                else {
                  filtertext.Append(Resources.TableExcludeText);
                }
                if (filter.TablePrefix.Length > 0) {
                  filtertext.Append(Resources.TablePrefixText);
                  filtertext.Append(filter.TablePrefix);
                  filtertext.Append(Resources.
                                      FilterDialogTableTypeSep);
                }
                if (filter.TableSubstring.Length > 0) {
                  filtertext.Append(Resources.
                                      TableSubstringText);
                  filtertext.Append(filter.TableSubstring);
                  filtertext.Append(Resources.
                                      FilterDialogTableTypeSep);
                }
                if (filter.TableSuffix.Length > 0) {
                  filtertext.Append(Resources.TableSuffixText);
                  filtertext.Append(filter.TableSuffix);
                  filtertext.Append(Resources.
                                      FilterDialogTableTypeSep);
                }
                filtertext.Append("|");
                filtertext.Append(" ");
              }
            }
            if (filter.IsSchemaFilterChecked) {
              if (filter.SchemaName.Length > 0) {
                if (filter.SchemaFilter == 0) {
                  filtertext.Append(Resources.SchemaIncludeText);
                }
                else {
                  filtertext.Append(Resources.SchemaExcludeText);
                }
                filtertext.Append(filter.SchemaName);
                filtertext.Append(Resources.FilterDialogTableTypeSep);
                filtertext.Append("|");
                filtertext.Append(" ");
              }
            }
            if (filter.IsMaxObsFilterChecked) {
              // The maximum observations part is added only for a positive MaxObs.
              if (filter.MaxObs > 0) {
                filtertext.Append(Resources.
                                  FilterDialogStringMaximumObservations).Append(filter.MaxObs);
                filtertext.Append(Resources.FilterDialogTableTypeSep);
                filtertext.Append("|");
                filtertext.Append(" ");
              }
            }
            if (filter.IsTableTypeFilterChecked) {
              if (filter.TableType.Length > 0) {
                filtertext.Append(Resources.TableTypeText).Append(filter.TableType);
                filtertext.Append(Resources.FilterDialogTableTypeSep);
                filtertext.Append("|");
              }
            }

            _dataFilter = filtertext.ToString();
            DataFilterVisible = Visibility.Visible;
          }
          else {
            _dataFilter = (Resources.FilterDialogStringNone).
              WrapString(80);
            DataFilterVisible = Visibility.Collapsed;
          }
        }
        else {
          // Without a saved filter, the table type, default size and table prefix settings are
          // used. The summary stays visible even when every segment is empty.
          string tableTypeFilter = FendeVel.Unity.Common.Properties.Settings.
            Default.TableTypeFilter;
          string maxObsFilter = FendeVel.Unity.Common.Properties.Settings.
            Default.DbDefaultFilterSize.ToString();
          string dbPrefixFilter = FendeVel.Unity.Common.Properties.Settings.
            Default.TablePrefixFilter;
          var filtertext = new StringBuilder();
          if (tableTypeFilter.Length > 0) {
            filtertext.Append(Resources.TableTypeText).Append(tableTypeFilter);
            filtertext.Append(Resources.FilterDialogTableTypeSep);
            filtertext.Append("|");
          }
          if (maxObsFilter.Length > 0) {
            filtertext.Append(Resources.
                              FilterDialogStringMaximumObservations).Append(maxObsFilter);
            filtertext.Append("|");
          }
          if (dbPrefixFilter.Length > 0) {
            filtertext.Append(Resources.FilterDialogStringTablePrefix).Append(
              dbPrefixFilter).Append(";");
            filtertext.Append("|");
          }
          _dataFilter = filtertext.ToString();
          DataFilterVisible = Visibility.Visible;
        }
        return (_dataFilter);
      }
      // With no entity, the summary is empty and hidden.
      DataFilterVisible = Visibility.Collapsed;
      return "";
    }
    set {
      OnPropertyChanged("DataFilter");
    }
  }
  #endregion

  #region Selection

  /// <summary>
  /// Rebuilds the provider list from the currently active elements. Old providers are unsubscribed
  /// before clearing so no handler is left attached, each active ISelectionProvider is subscribed,
  /// and the selection is recomputed.
  /// </summary>
  private void HandleActiveElementsChanged(object source, EventArgs e) {
    foreach (ISelectionProvider selectionProvider in _selectionProviders) {
      selectionProvider.SelectionChanged -=
        HandleSelectionChanged;
    }

    _selectionProviders.Clear();


    foreach (DependencyObject element in
      ActivationManager.Instance.ActiveElements) {
      ISelectionProvider provider =
        element as ISelectionProvider;
      if (provider != null) {
        _selectionProviders.Add(provider);
        provider.SelectionChanged +=
          HandleSelectionChanged;
      }
    }

    UpdateSelectedEntities();
  }

  /// <summary>
  /// The entities from all active providers decide enablement. An empty result with a primary
  /// selection still set enables as for a table; a non-empty result passes isTable false, which
  /// hides new profile and query. Example: two selected tables from providers hide both.
  /// </summary>
  private void UpdateSelectedEntities() {

    _selectedEntities.Clear();
    // we want to get items selected from all active selection
    // providers
    IList items = new ArrayList();
    foreach (ISelectionProvider provider in _selectionProviders) {
      foreach (object item in provider.SelectedItems) {
        items.Add(item);
      }
    }
    // then filter to get entities and add them to our local
    // list
    foreach (object item in items) {
      IEntity entity = item as IEntity;
      if (entity != null) {
        _selectedEntities.Add(entity);
      }
    }

    if (_selectedEntities.Count == 0) {
      if (SelectedItem != null) {
        this.CommandEnablement(true, true);
      } 
    }
    else {
      this.CommandEnablement(false, true);
    }
  }

  private void HandleSelectionChanged(
    object source, SelectionEventArgs e) {
    UpdateSelectedEntities();
  }
  #endregion
  public bool HasTables {
    get;
    set;
  }

  /// <summary>
  /// Refers to the same view instance as _schemaView; only this class can set it.
  /// </summary>
  public ISchemasListView schemaView {get; private set;}
  public event PropertyChangedEventHandler PropertyChanged;

  /// <summary>
  /// More than one item hides find, new profile and existing profile. Null, zero or one item shows
  /// all three. HandleSelection relies on CommandEnablement running after this setter to refine the
  /// profile commands.
  /// </summary>
  public IList SelectedItems {
    get { return this._selectedItems; }
    set {
      this._selectedItems = value;

      if (this._selectedItems != null && this._selectedItems.Count > 1) {
          this.SetEnabled(this.cmdFind, false);
          this.SetEnabled(this.cmdNewProfile, false);
          this.SetEnabled(this.cmdOpenExistingProfile, false);
      }
      else {
         SetEnabled(this.cmdFind, true);
         SetEnabled(this.cmdNewProfile, true);
         SetEnabled(this.cmdOpenExistingProfile, true);
      }
    }
  }

  /// <summary>
  /// Plain storage; the command methods and CommandEnablement read it as the primary selection.
  /// </summary>
  public IEntity SelectedItem {
    get { return _selectedItem; }
    set { _selectedItem = value; }
  }

  public ReadOnlyCollection<IEntity> ItemList {
    get { return _itemList; }
    set { _itemList = value; }
  }

  #region Commands
  /// <summary>
  /// Shared composite commands into which Print and Refresh are registered; DisposeFromTree clears
  /// it.
  /// </summary>
  public ICommands commands{get; set;}
  public VisualCommand cmdEditTable { get; set; }
  public VisualCommand cmdRefresh { get; set; }
  public VisualCommand cmdOpenExistingProfile { get; set; }
  public VisualCommand cmdNewProfile { get; set; }
  public VisualCommand cmdExplore { get; set; }
  public VisualCommand cmdFind { get; set; }
  public VisualCommand cmdPrint { get; set; }
  public VisualCommand cmdQueryTable { get; set; }
  public VisualCommand cmdClearCachedCredentials { get; set; }
  public VisualCommand cmdLaunchODBC {get; set;}
  public VisualCommand cmdConfigureHub { get; set; }
  #endregion

  #region ISubPresenter
  /// <summary>
  /// The label is removed before it is added so it sits in the region once; a failed removal is
  /// logged and ignored. Every call adds and activates it again.
  /// </summary>
  private void SetupRegions() {
    try {
      mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Remove(_countValue);
            }
    catch (Exception ex) {log.Debug(ex.Message);}
    mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Add(_countValue);
    mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Activate(_countValue);
  }

  /// <summary>
  /// An empty list starts a load instead of showing nothing. "TABLE" fills the table list; any
  /// other type fills the schema list, with the catalog icon only for "CATALOG". Comparisons are
  /// case-sensitive. Unlike the load completion, selection handlers are not rewired here.
  /// </summary>
  public void SetItems(IList<IEntity> items, string type) {
      if (items.Count == 0) {
        this.SetupAndRunBackgroundWorker(this, null);
        return;
      }
      else if (type == "TABLE") {
        IList<ITable> tabs = new List<ITable>();
        foreach (var entity in items) {
          tabs.Add(entity as ITable);
        }
        TableConnectionItems = new ReadOnlyCollection<ITable>(tabs);
        view.Content = tablesView;
        tablesView.Model = this;
        ItemCount = TableConnectionItems.Count;
        tablesView.Commands = this;
        HasTables = true;
      }
      else {
        IList<IDatabaseContainer> tabs = new List<IDatabaseContainer>();
        foreach (var entity in items) {
          tabs.Add(entity as IDatabaseContainer);
        }
        SchemaConnectionItems = new ReadOnlyCollection<IDatabaseContainer>(tabs);
        view.Content = _schemaView;
        _schemaView.Model = this;
        if (type == "CATALOG") {
          this._schemaView.Icon = svcIcon.GetTypeIcon("Catalog");
        }
        else {
          this._schemaView.Icon = svcIcon.GetTypeIcon("Schema");
        }
        _schemaView.Commands = this;
        ItemCount = SchemaConnectionItems.Count;
      }
    this.SetupRegions();
    this._countValue.Content = Resources.DatabaseConnectionsGridViewTotalCount +" " + ItemCount;
  }

  /// <summary>
  /// Each read calls SetupRegions, so fetching the view re-adds and activates the count label in
  /// the header region.
  /// </summary>
  public object View {
    get {
      SetupRegions();
      return view;
    }
  }

  /// <summary>
  /// Header names have no change notification; their values are read when the header is built.
  /// </summary>
  public string ShortName {
    get { return _shortName; }
    set {
      _shortName = value;
    }
  }

  public string LongName {
    get { return _longName; }
    set {
      _longName = value;
    }
  }

  public ImageSource SmallIcon {
    get { return _smallIcon; }
    set { _smallIcon = value; }
  }

  public ImageSource LargeIcon {
    get { return _largeIcon; }
    set { _largeIcon = value; }
  }
  #endregion
}
}  // namespace

/*
 * Presents the contents of a selected data hub connection as a list, with a count label in the
 * details header. The constructor wires view events, creates four visual commands (three
 * registered with the shared root commands), prepares an indeterminate progress indicator and puts
 * the count label into the header region. Setting Model, calling SetItems with an empty list, or
 * clicking Retry starts a BackgroundWorker that builds a DhConnectionListPM for the selected item
 * and loads its items. On completion the presenter either shows a retry view with error details or
 * wraps the items in DsnConnectionItems, updates ItemCount and the label, and becomes the view's
 * model. DisposeFromTree unregisters the commands, removes the label and drops references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using FendeVel.Framework.Logging;
using FendeVel.Windows.Forms.Objects;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Composite.Presentation.Commands;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Unity;
using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.PresentationModels.Tree;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views.DatabaseConnection;
using FendeVel.Unity.Common.Views.ProgressIndicatorView;
using FendeVel.Unity.DataAccess;
using FendeVel.Unity.DatabaseConnection.Properties;
using FendeVel.Unity.DatabaseConnection.Views.DBInformationListView;
using FendeVel.Unity.Repository;

namespace FendeVel.Unity.DatabaseConnection.Views.DhDsnConnectionsListView
{
    /// <summary>
    ///     Presenter listing the contents of a selected data hub connection.
    /// </summary>
    public class DhConnectionListSubPresenter : DispatcherObject, IDhConnectionListSubPresenter, IViewPresenter, INotifyPropertyChanged, IHeader
    {
        /// <summary>
        ///     Logger
        /// </summary>
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        private IDhConnectionListView view;
        private IRegionManager mgrRegion;
        private IUnityContainer container;
        private ICommands commands;
        private IIconService svcIcon;
        private IEventAggregator eventAggregator;
        /// <summary>
        /// Indeterminate progress view with no cancel button, shown in the view's progress slot
        /// while a load runs.
        /// </summary>
        private IProgressIndicatorPresenter _progress;
        /// <summary>
        /// Shown in place of the progress indicator after a failed load; set to null by
        /// DisposeFromTree, which makes a later completion handler return without doing anything.
        /// </summary>
        private DBInformationListView.DBInformationListView _retryView;
        /// <summary>
        /// Rebuilt on every background load; stays null when no item is selected.
        /// </summary>
        private DhConnectionListPM pm;
        /// <summary>
        /// A new worker is created and subscribed for every load.
        /// </summary>
        private BackgroundWorker bw;
        /// <summary>
        /// Backing list for DsnConnectionItems, which wraps it without copying.
        /// </summary>
        private List<IDatabaseConnection> _dsnConnectionItems;
        private IDatabaseConnectionService _svcDatabase;
        private IMessageBoxService _svcMessageBox;
        /// <summary>
        /// Label placed in the DetailsHeaderExtraContent region that shows the total item count.
        /// </summary>
        private Label _countValue;
        /// <summary>
        /// When no item is selected at load time, this is read as a DhConnectionListPresenter to
        /// take its SelectedItem.
        /// </summary>
        private object _model;
        private ReadOnlyCollection<IDatabaseConnection> _connectionItems;
        private int _itemCount;
        /// <summary>
        /// The value returned by View; it starts as the typed view and switches to the retry view
        /// after a failure, while the field view stays the typed view.
        /// </summary>
        private object _view;
        private string _shortName;
        private string _longName;
        private ImageSource _smallIcon;
        private ImageSource _largeIcon;
        private IDatabaseConnection _selectedItem;

        /// <summary>
        ///     Constructor
        /// </summary>
        public DhConnectionListSubPresenter(IUnityContainer container,
            IDhConnectionListView view,
            IEventAggregator eventAggregator,
            IRegionManager mgrRegion,
            IIconService svcIcons,
            ICommands commands,
            IDatabaseConnectionService svcDatabase,
            IProgressIndicatorPresenter progress,
            IMessageBoxService svcMessageBox,
            DBInformationListView.DBInformationListView retryView)
        {
            this.view = view;
            // Commands and commands hold the same root commands; DisposeFromTree clears only the
            // field.
            Commands = commands;
            this.commands = commands;
            svcIcon = svcIcons;
            this.container = container;
            this.mgrRegion = mgrRegion;
            this.eventAggregator = eventAggregator;
            this._svcDatabase = svcDatabase;
            this._svcMessageBox = svcMessageBox;
            View = view;

            // The view gets this presenter, not the root ICommands, as its command source.
            view.Commands = this;
            view.SelectionChanged += ViewSelectionChanged;
            view.ConnectionClicked += HandleDoubleClick;
            view.IsVisibleChanged += HandleIsVisibleChanged;

            SmallIcon = svcIcons.GetIcon("Types/DHUB16.png");
            LargeIcon = svcIcons.GetIcon("Types/DHUB24.png");

            // Create Commands
            cmdRefresh = new VisualCommand(RefreshConnection, FendeVel.Unity.Common.Properties.Resources.CommandsRefreshText, svcIcon.GetActionIcon("Refresh16.png"), FendeVel.Unity.Common.Properties.Resources.CommandsRefreshToolTip);
            // Refresh and Print are enabled at once; Find and Filter stay disabled until
            // SelectedItem is set to a non-column item.
            this.cmdRefresh.IsEnabled = true;

            cmdFind = new VisualCommand(FindInData, FendeVel.Unity.Common.Properties.Resources.CommandsFindInDataText, svcIcon.GetActionIcon("FindIn16.png"), FendeVel.Unity.Common.Properties.Resources.CommandsFindInDataTooltip);

            cmdPrint = new VisualCommand(PrintConnection, FendeVel.Unity.Common.Properties.Resources.CommandsPrintText, svcIcon.GetActionIcon("Print16.png"), FendeVel.Unity.Common.Properties.Resources.CommandsPrintToolTip);
            this.cmdPrint.IsEnabled = true;

            cmdFilter = new VisualCommand(FilterConnection, FendeVel.Unity.Common.Properties.Resources.CommandsFilterText, svcIcon.GetActionIcon("Filter16.png"), FendeVel.Unity.Common.Properties.Resources.CommandsFilterToolTip);

            // Register commands with their respective root commands.
            commands.Refresh.RegisterCommand(this.cmdRefresh);
            // cmdFind is not registered with any root command, so it is reached only through this
            // presenter.
            commands.Print.RegisterCommand(this.cmdPrint);
            commands.Filter.RegisterCommand(this.cmdFilter);

            // Activation of the view toggles IsActive on all four commands.
            ActivationManager.SetActivationChangedListener((DependencyObject)view, HandleActivationChanged);

            // set up the progress indicator
            _progress = progress;
            _progress.IsIndeterminate = true;
            _progress.Title = Resources.FilterDialogRetrievingContents;
            _progress.CancelButtonVisibility = Visibility.Collapsed;

            // The progress indicator is shown before any load has started.
            this.view.ProgressIndicator = _progress.View;

            // setup retryView too
            this._retryView = retryView;

            // set up count value and text.
            _countValue = new Label();

            // Adds the count label to the header region as soon as the presenter exists.
            SetupRegions();
        }

        /// <summary>
        /// When the view is hidden, the count label is only deactivated and stays in the region. A
        /// NewValue that is not a bool counts as hidden. Any failure, such as a missing region, is
        /// logged at debug level and ignored.
        /// </summary>
        private void HandleIsVisibleChanged(object src, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                if (!(e.NewValue as bool?).GetValueOrDefault())
                {
                    // Clear the header view
                    this.mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Deactivate(_countValue);
                }
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message);
            }
        }

        #region IViewPresenter Members

        public void DisposeFromTree()
        {
            if (view != null)
            {
                ActivationManager.ClearActivationChangedListener((DependencyObject)this.view);
            }

            // Clean up the commands
            if (this.commands != null)
            {
                this.commands.Refresh.UnregisterCommand(this.cmdRefresh);
                this.commands.Print.UnregisterCommand(this.cmdPrint);
                this.commands.Filter.UnregisterCommand(this.cmdFilter);

                // Nulling cmdRefresh makes HandleActivationChanged return early afterwards, and
                // nulling commands makes a second call skip the unregistering.
                this.commands = null;
                this.cmdRefresh = null;
                this.cmdPrint = null;
                this.cmdFilter = null;
            }

            // Clean up the header view
            try
            {
                // Remove sits in a try because the region may no longer hold the label; failures
                // are only logged.
                this.mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Remove(_countValue);
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message);
            }

            if (view != null)
            {
                view.SelectionChanged -= ViewSelectionChanged;
                view.ConnectionClicked -= HandleDoubleClick;
                view = null;
            }

            if (this._dsnConnectionItems != null)
            {
                this._dsnConnectionItems.Clear();
                this._dsnConnectionItems = null;
            }

            if (this.pm != null)
            {
                this.pm.DisposeFromTree();
                this.pm = null;
            }

            this.View = null;
            this._retryView = null;
            // A worker still running at this point finds _retryView null on completion and returns
            // without touching the view.
            this._progress = null;
        }

        /// <summary>
        ///     Gets/Sets the model. Also executes the call to LoadItems() to get
        ///     the filtered list of entities contained in the selected connection
        /// </summary>
        public object Model
        {
            get { return _model; }
            // Each assignment starts a new background load, even for the same value; the setter
            // uses view and _progress, so it needs them to still be set.
            set { _model = value; SetupAndRunBackgroundWorker(this, null);}
        }

        public void SetSelectedItem(IEntity item)
        {
            // An entity that is not an IDatabaseConnection clears the selection.
            SelectedItem = item as IDatabaseConnection;
        }

        /// <summary>
        /// Has the RoutedEventHandler shape so it can also serve as the retry button's Click
        /// handler; both arguments are ignored.
        /// </summary>
        private void SetupAndRunBackgroundWorker(object sender, RoutedEventArgs eventArgs)
        {
            view.ProgressIndicator = _progress.View;
            SetupBackgroundWorker();
            this.bw.RunWorkerAsync();
        }

        private void SetupBackgroundWorker()
        {
            this.bw = new BackgroundWorker();
            this.bw.DoWork += bw_DoWork;
            this.bw.RunWorkerCompleted += bw_RunWorkerCompleted;
        }

        /// <summary>
        /// Runs on a worker thread. Exceptions are caught and stored in e.Result rather than left
        /// to the worker, so the completion handler sees a failure as a non-null Result and finds
        /// Error empty.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                retryDelegate();
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// If Model is not a DhConnectionListPresenter, reading its SelectedItem throws, and that
        /// failure becomes the worker's error result.
        /// </summary>
        private void retryDelegate()
        {
            try
            {
                if (SelectedItem == null)
                {
                    SetSelectedItem((Model as DhConnectionListPresenter).SelectedItem);
                }

                if (SelectedItem != null)
                {
                    // pm is assigned before LoadItems, so it is non-null even when LoadItems
                    // throws.
                    pm = new DhConnectionListPM(_svcDatabase, svcIcon, SelectedItem);
                    pm.LoadItems(SelectedItem);
                }
            }
            catch (Exception ex)
            {
                // The new Exception carries only the message of the original.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Raised through the synchronization context captured when RunWorkerAsync was called,
        /// which lets it update the view directly.
        /// </summary>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs error)
        {
            // A null retry view means DisposeFromTree has run, so the view is left alone.
            if (this._retryView == null)
            {
                return;
            }
                       
            if (error.Result != null)
            {
                view.ProgressIndicator = null;
                // DetailMsg gets the whole ToString text, which the Details button later shows.
                string errorMsg = error.Result.ToString();
                this._retryView.DetailMsg = errorMsg;
                this._retryView.Title = Properties.Resources.TestConnectionFailed;
                SetupAndShowRetryView();

                // Walks the inner exception chain. For each DFDataAccessException of type
                // DatabaseException or LogonCanceled, and only while pm is null, it overwrites the
                // title and message and shows the retry view again, so the deepest matching
                // exception decides the text.
                Exception tmpException = (Exception)error.Result;
                while (tmpException.InnerException != null)
                {
                    tmpException = tmpException.InnerException;
                    if (tmpException is DFDataAccessException)
                    {                       
                        if ((tmpException as DFDataAccessException).ErrorType == DFErrorTypes.DatabaseException)
                        {
                            if (this.pm == null)
                            {
                                this._retryView.Title = Properties.Resources.TestConnectionFailed;
                                this._retryView.DetailMsg = tmpException.Message;
                                SetupAndShowRetryView();
                            }
                        }
                        else if ((tmpException as DFDataAccessException).ErrorType == DFErrorTypes.LogonCanceled)
                        {
                            if (this.pm == null)
                            {
                                this._retryView.Title = Properties.Resources.FilterDialogLogonCancelled;
                                this._retryView.DetailMsg = tmpException.Message;
                                SetupAndShowRetryView();
                            }
                        }
                    }
                }

                // A failed load leaves the list, count and view model unchanged.
                return;
            }

            // pm is null when no item could be selected for the load.
            if (this.pm == null)
            {
                return;
            }

            IList<IEntity> list = this.pm.GetEntityList();

            if (list == null)
            {
                return;
            }

            this._dsnConnectionItems = new List<IDatabaseConnection>();

            foreach (IDatabaseConnection item in list)
            {
                // Items that are not DataHubConnectionObject are stored as null entries and still
                // counted.
                this._dsnConnectionItems.Add(item as DataHubConnectionObject);
            }

            // The read-only wrapper is a view over _dsnConnectionItems, so clearing that list in
            // DisposeFromTree also empties DsnConnectionItems.
            DsnConnectionItems = new ReadOnlyCollection<IDatabaseConnection>(this._dsnConnectionItems);           

            ItemCount = DsnConnectionItems.Count;
            // set up count value and text.
            _countValue.Content = Properties.Resources.DatabaseConnectionsGridViewTotalCount + " " + ItemCount;
            view.ProgressIndicator = null;
            // The view gets the presenter as its model only after the items and count are set.
            view.Model = this;
          }

        /// <summary>
        /// Handlers are removed before being added so each button keeps one subscription, since
        /// this can run several times for one failure and again on later failures.
        /// </summary>
        private void SetupAndShowRetryView()
        {            
            _retryView.RetryButtonString = Properties.Resources.FilterDialogStringRetry;            
            _retryView.retryButton.Click -= SetupAndRunBackgroundWorker;
            _retryView.retryButton.Click += SetupAndRunBackgroundWorker;
            _retryView.detailsButton.Click -= DetailsButtonClicked;
            _retryView.detailsButton.Click += DetailsButtonClicked;
            View = _retryView;
            // The retry view takes the progress indicator's slot in the view.
            view.ProgressIndicator = _retryView;                      
        }

        private void DetailsButtonClicked(object sender, RoutedEventArgs eventArgs)
        {
            _svcMessageBox.Show(_retryView.DetailMsg.WrapString(80),
                              Resources.ConnectionErrorMessage,
                              MessageBoxButton.OK, 
                              MessageBoxImage.Error);
        }

        public ReadOnlyCollection<IDatabaseConnection> DsnConnectionItems
        {
            get { return _connectionItems; }
            set { _connectionItems = value; }
        }

        #region DSN Events
        /// <summary>
        ///     Connection tree has a selection change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewSelectionChanged(object sender, SelectionEventArgs e)
        {
            // Only the first selected item is used; anything that is not a DataHubConnectionObject
            // becomes null, which leaves command states as they were.
            SelectedItem = e.SelectedItems[0] as DataHubConnectionObject;
        }

        /// <summary>
        ///     Refereshes the connection item
        /// </summary>
        public void RefreshConnection()
        {
            // Publishes even when SelectedItem is null.
            this.eventAggregator.GetEvent<RefreshDatabasesTree>().Publish(SelectedItem);
        }

        /// <summary>
        ///     Fired when find in data command is executed.
        /// </summary>
        private void FindInData()
        {
            if (SelectedItem == null)
            {
                return;
            }

            this.eventAggregator.GetEvent<FindInDataEvent>().Publish(SelectedItem.PathURI);
        }

        /// <summary>
        ///     Fired when filter command is executed.
        /// </summary>
        private void FilterConnection()
        {
            if (SelectedItem == null)
            {
                return;
            }

            this.eventAggregator.GetEvent<FilterConnectionEvent>().Publish(SelectedItem);
        }

        #endregion

        /// <summary>
        ///     Helper method to run IsActive.
        /// </summary>
        /// <param name="src"></param>
        /// <param name="e"></param>
        private void HandleActivationChanged(object src, ActivationChangedEventArgs e)
        {
            // cmdRefresh is null after DisposeFromTree, so activation changes after disposal are
            // ignored.
            if (this.cmdRefresh == null)
            {
                return;
            }

            this.cmdRefresh.IsActive = e.IsActive;
            this.cmdFind.IsActive = e.IsActive;
            this.cmdPrint.IsActive = e.IsActive;
            this.cmdFilter.IsActive = e.IsActive;
        }

        public void SetActivationChanged(bool isActive)
        {
            ActivationManager.GetIsActive(view as DependencyObject);
        }

        #region Properties

        public int ItemCount
        {
            get { return _itemCount; }
            // Raises PropertyChanged on every set, even when the value does not change.
            set { _itemCount = value; OnPropertyChanged("ItemCount"); }
        }

        /// <summary>
        /// Prints the view's VisualToPrint as a job named "PrintConnection" after the user confirms
        /// the print dialog; does nothing when there is no printable element.
        /// </summary>
        private void PrintConnection()
        {
            FrameworkElement element = null;

            if (view.VisualToPrint != null)
            {
                element = view.VisualToPrint;
            }

            if (element != null)
            {
                var printDialog = new System.Windows.Controls.PrintDialog();
                printDialog.UserPageRangeEnabled = true;

                if (printDialog.ShowDialog() == true)
                {
                    printDialog.PrintVisual(element, "PrintConnection");
                }
            }
        }


        /// <summary>
        ///     Gets or sets the UI object for this presenter.
        /// </summary>
        public object View
        {
            get { return _view; }
            // Does not raise PropertyChanged, so bindings are not told when this switches to the
            // retry view.
            set
            {
                _view = value;
            }
        }

        /// <summary>
        ///     Called for each property for which the property has been changed.
        /// </summary>
        /// <param name="propertyName"></param>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #endregion

        #region INotifyPropertyChanged Members

        /// <summary>
        ///     Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region ConnectionListSubPresenter Properties

        public DelegateCommand<IDatabaseConnection> ContextCommand { get; private set; }
        public DelegateCommand<IDatabaseConnection> DsnSelected { get; private set; }
        public string ShortName { get { return _shortName; } set { _shortName = value; } }
        public string LongName { get { return _longName; } set { _longName = value; } }
        public ImageSource SmallIcon { get { return _smallIcon; } set { _smallIcon = value; } }
        public ImageSource LargeIcon { get { return _largeIcon; } set { _largeIcon = value; } }

        /// <summary>
        ///     Connection List selection has changed (No this is not a connection selection has changed).
        /// </summary>
        public event SelectionEventHandler SelectionChanged;

        public IList SelectedItems
        {
            get { return view.SelectedItems; }
            set { view.SelectedItems = value; }
        }

        /// <summary>
        /// Gets/Sets the selected item in the list tree. Also updates the state of some commands.
        /// </summary>
        public IDatabaseConnection SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // A null value clears the selection without touching commands. Column items only
                // update the header names. Any other item enables Filter and Find, and nothing in
                // this class disables them again.
                _selectedItem = value;

                if (_selectedItem != null)
                {                                       
                    if (_selectedItem.DbConnectionDetailColType == DatabaseConnectionDetailTypes.Column)
                    {
                        SetupHeaderInfo(_selectedItem.Type, _selectedItem.Name);
                    }
                    else
                    {                        
                        this.cmdFilter.IsEnabled = true;                                               
                        this.cmdFind.IsEnabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// ShortName and LongName both receive the item's name.
        /// </summary>
        private void SetupHeaderInfo(string type, string name)
        {
            this.ShortName = name;
            this.LongName = name;
        }

        /// <summary>
        ///     Gets/Sets a reference to the root commands.
        /// </summary>
        public ICommands Commands { get; set; }

        public VisualCommand cmdRefresh { get; set; }
        public VisualCommand cmdFind { get; set; }
        public VisualCommand cmdPrint { get; set; }
        public VisualCommand cmdFilter { get; set; }

        #region IDhConnectionListSubPresenter Members

        /// <summary>
        /// An empty list starts a background load instead of being shown. A non-empty list is
        /// wrapped without copying or sorting and shown at once, replacing the progress indicator.
        /// </summary>
        void IDhConnectionListSubPresenter.SetItems(IList<IDatabaseConnection> items)
        {
            if(items.Count == 0)
            {
                SetupAndRunBackgroundWorker(this, null);
                return;
            }

            DsnConnectionItems = new ReadOnlyCollection<IDatabaseConnection>(items);

            ItemCount = DsnConnectionItems.Count;

            view.ProgressIndicator = null;
            view.Model = this;
        }

        #endregion

        /// <summary>
        /// Removing first, with failures logged and ignored, then adding and activating keeps a
        /// single copy of the label in the header region. This runs at construction and on every
        /// read of IViewPresenter.View.
        /// </summary>
        private void SetupRegions()
        {
            try
            {
                this.mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Remove(_countValue);
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message);
            }
            this.mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Add(_countValue);
            this.mgrRegion.Regions[RegionNames.DetailsHeaderExtraContent].Activate(_countValue);
        }

        #region IDhConnectionListSubPresenter Members


        /// <summary>
        ///     Gets or sets the UI object for this presenter.
        /// </summary>
        object IViewPresenter.View
        {
            // Each read refreshes the count text and re-registers the label, then returns the
            // typed view rather than the value of the public View property.
            get
            {
                // set up count value and text.
                _countValue.Content = Properties.Resources.DatabaseConnectionsGridViewTotalCount + " " + ItemCount;

                SetupRegions();
                return view;
            }
        }

        #endregion

        /// <summary>
        /// Publishes FindInDataEvent with the selected item's PathURI, taken through
        /// IDatabaseContainer when the item implements it. Nothing happens when no item is
        /// selected.
        /// </summary>
        void HandleDoubleClick(object src, DefaultActionEventArgs e)
        {
            if (this.SelectedItem != null)
            {
                IDataURI dataURI;

                if (this.SelectedItem is IDatabaseContainer)
                {
                    dataURI = (this.SelectedItem as IDatabaseContainer).PathURI;
                }
                else
                {
                    dataURI = this.SelectedItem.PathURI;
                }

                eventAggregator.GetEvent<FindInDataEvent>().Publish(dataURI);
            }
        }

        #endregion
    }
}

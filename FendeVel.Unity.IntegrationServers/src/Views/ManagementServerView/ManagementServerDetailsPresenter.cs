/*
 * Drives the details pane for one management server. Reading View decides whether to connect in
 * the background, show the retry view, or build the tabs. The background path shows a progress
 * view and calls ConnectServer on a worker thread. On completion it retries with and without
 * authentication, then chooses among the incorrect-version view, the retry view with an error
 * title, or the summary, connections and security tabs. DetailsPanel and DetailsTabsVisible
 * together select what the bound view shows. The presenter is the model of both its own view and
 * the retry view.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using FendeVel.Unity.Common.Commands;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.View;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.ProgressIndicatorView;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Views.IncorrectServerVersionView;
using FendeVel.Unity.IntegrationServers.Views.ManagementServerView.DsnConnections;
using FendeVel.Unity.IntegrationServers.Views.ServerInformationView;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.IntegrationServers.Views.ManagementServerView
{
    public class ManagementServerDetailsPresenter : DependencyObject, IManagementServerDetailsPresenter
    {
        private IUnityContainer _container;
        private IManagementServersService _ManagementServerSvc;
        private IIconService _iconSvc;
        private ObservableCollection<object> _tabs;
        private IDMSSummaryPresenter _summaryPresenter;
        private IDMSConnectionsPresenter _connectionsPresenter;
        private IProgressIndicatorPresenter _progress;
        private IServerInformationView _retryView;
        private IIncorrectServerVersionView _incorrectServerVersionView;
        private IManagementServerDetailsView _view;
        private BackgroundWorker _backgroundWorker;
        /// <summary>
        /// When this holds text, completion shows the incorrect-version view ahead of every other
        /// outcome.
        /// </summary>
        private string _versionError = null;
        private IISEntity _server;
        /// <summary>
        /// Written by bw_DoWork on the worker thread and read in the completion handler, which runs
        /// only after DoWork finishes.
        /// </summary>
        private bool _timeout = false;

        #region Class Setup

        public ManagementServerDetailsPresenter(IUnityContainer container,
            IManagementServersService ManagementServerSvc,
            IManagementServerDetailsView view, 
            IProgressIndicatorPresenter progress,
            IIncorrectServerVersionView serverVersion,
            IServerInformationView retry,
            IISEntity entity,
            IIconService iconSvc)
        {
            _container = container;
            _ManagementServerSvc = ManagementServerSvc;
            _iconSvc = iconSvc;
            _view = view;
            // Makes this presenter the binding source of the details view.
            _view.Model = this;
            _server = entity;
            DetailsCmd = new VisualCommand(ExecuteDetails, Resources.CommandsDetails, null, Resources.CommandsDetailsTooltip) { IsEnabled = true };
            RetryLoginCmd = new VisualCommand(ExecuteRetryLogin, Resources.CommandRetryLogin, iconSvc.GetActionIcon("IntegrationServerNew16.png"), Resources.CommandsRetryLoginTooltip) { IsEnabled = true };
            _progress = progress;
            // The progress view is indeterminate with Cancel hidden, because the worker offers no
            // cancellation.
            _progress.IsIndeterminate = true;
            _progress.Title = Resources.ManagementServerDetailsPresenterLoadingContents;
            _progress.CancelButtonVisibility = Visibility.Collapsed;
            _retryView = retry;
            _retryView.Title = Resources.RetryViewTitle;
            // The retry view also binds to this presenter, so its bindings can reach RetryLoginCmd
            // and DetailsCmd.
            _retryView.Model = this;

            _tabs = new ObservableCollection<object>();

            _incorrectServerVersionView = serverVersion;
        }
        #endregion

        #region Commands
        public VisualCommand DetailsCmd { get; private set; }
        void ExecuteDetails()
        {
            var messageBoxSvc = _container.Resolve<IMessageBoxService>();
            // Shows the service's connection-details text in an error message box under the retry
            // title.
            messageBoxSvc.Show(_ManagementServerSvc.GetConnectionDetails(_server), 
                Resources.RetryViewTitle,
                MessageBoxButton.OK,
                MessageBoxImage.Error);
        }

        public VisualCommand RetryLoginCmd { get; private set; }
        void ExecuteRetryLogin()
        {
            // Passes null for the routed args, which the method never reads.
            SetupAndRunBackgroundWorker(this, null);
        }

        #endregion

        #region Run the || Connection
        private void SetupAndRunBackgroundWorker(object sender, RoutedEventArgs eventArgs)
        {
            // The progress view replaces the panel, which also hides the tabs, before the work
            // starts.
            DetailsPanel = _progress.View;
            SetupBackgroundWorker();
            _backgroundWorker.RunWorkerAsync();
        }

        void SetupBackgroundWorker()
        {
            // A fresh worker is built for every run, so it never carries handlers from earlier
            // runs.
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.DoWork += bw_DoWork;
            _backgroundWorker.RunWorkerCompleted += bw_RunWorkerCompleted;

        }
        /// <summary>
        /// Runs after DoWork finishes. BackgroundWorker raises it on the starting thread's
        /// synchronisation context, which lets it set the dependency property DetailsTabsVisible
        /// through DetailsPanel.
        /// </summary>
        void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs error)
        {
            if (!string.IsNullOrEmpty(_versionError))
            {
                DetailsPanel = _incorrectServerVersionView;
            }
            else if (_timeout)
            {
                _retryView.Title = Resources.ConnectionFailed;
                DetailsPanel = _retryView;
            }
            else
            {
                // Reached when DoWork reported no error other than the version message. The
                // connection-details text is compared with the success resource to tell whether
                // the connection is up.
                if (_ManagementServerSvc.GetConnectionDetails(_server).Equals(Resources.DMSConnectedSuccessfully) == false)
                {
                    string err = null;

                    // try again with authentication
                    if (_server.Domain != null || _server.RequiresGARRETRAToken)
                    {
                        // Authentication is attempted when a domain is set or a token is required;
                        // if it is skipped, err stays null.
                        _ManagementServerSvc.ConnectToServerWithAuth(_server, out err);
                    }

                    //reconnect without auth
                    if (!_server.RequiresGARRETRAToken && (_server.Domain == null || err != null))
                    {
                        // Reconnects without authentication only when no token is required and
                        // either no domain is set or authentication returned an error. For
                        // example, a domain with successful authentication skips this step, no
                        // domain and no token runs it, and a required token never runs it.
                        _ManagementServerSvc.ReConnectServer(_server, false);
                    }

                    // check if still not connected and act acordingly
                    if (!_ManagementServerSvc.GetConnectionDetails(_server).Equals(Resources.DMSConnectedSuccessfully))
                    {
                        // This is the re-check after both attempts; a server still not connected
                        // gets the retry view titled ConnectionFailed.
                        _retryView.Title = Resources.ConnectionFailed;
                        DetailsPanel = _retryView;
                    }
                    else if (!_server.ValidServer) // Check if server version is correct
                    {
                         // Connected but with ValidServer false: the retry view is titled with the
                         // version error formatted with the server's ProductVersion.
                         _retryView.Title = string.Format(Resources.DMSVersionError, _server.ProductVersion);
                         DetailsPanel = _retryView;
                    }
                    else
                    {
                        BuildDetailsView();
                    }
                }
                else if (!_server.ValidServer) // Check if server version is correct
                {
                    _retryView.Title = string.Format(Resources.DMSVersionError, _server.ProductVersion);
                    DetailsPanel = _retryView;
                }
                else
                {
                    BuildDetailsView();
                }
            }
        }
        void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            string err = null;
            try
            {
                _timeout = false;
                // If ConnectServer throws, _timeout stays false from the line above, so completion
                // falls through to the connection-details checks.
                _ManagementServerSvc.ConnectServer(_server, out err);
                // A non-null err counts as a timeout unless it equals the formatted version-error
                // text; a version mismatch is left to the ValidServer checks on completion.
                if ((err != null) && (!err.Equals(string.Format(Resources.DMSVersionError, _server.ProductVersion))))
                {
                    _timeout = true;
                }
            }
            catch (Exception)
            {
                
            }
            
        }
        #endregion

        #region IServerDetailsPresenter Members

        public object DetailsPanel
        {
            get{ return _detailsPanel; }
            private set
            {
                // Any assigned panel hides the tabs; only BuildDetailsView turns them back on.
                DetailsTabsVisible = false;
                _detailsPanel = value;
                OnPropertyChanged("DetailsPanel");
            }
        }

        public ObservableCollection<object> DetailsTabs
        {
            get { return _tabs; }
        }

        /// <summary>
        /// Registered under the name DetailsTabsVisible with a default of true, so the tabs count
        /// as visible until a panel is assigned.
        /// </summary>
        public static readonly DependencyProperty DetailsTabVisibleProperty =
            DependencyProperty.Register("DetailsTabsVisible",typeof(bool),typeof(ManagementServerDetailsPresenter), new PropertyMetadata( true));
        public bool DetailsTabsVisible
        {
            get { return (bool)GetValue(DetailsTabVisibleProperty); }
            set { SetValue(DetailsTabVisibleProperty, value); }
        }
        
        private void BuildDetailsView()
        {
            // Clearing first keeps repeated View reads or retries from duplicating tabs.
            _tabs.Clear();

            DetailsTabsVisible = true;

            // Add Management Server tabs
            _summaryPresenter = _container.Resolve<IDMSSummaryPresenter>();
            // Tabs are added in the order summary, connections, security, and each is resolved
            // anew on every build.
            _tabs.Add(_summaryPresenter);

            _connectionsPresenter = _container.Resolve<IDMSConnectionsPresenter>();
            _tabs.Add(_connectionsPresenter);

            var securityPresenter = _container.Resolve<FendeVel.Unity.IntegrationServers.Views.ServerSecurityView.IServerSecurityPresenter>();
            _tabs.Add(securityPresenter); 
        }

        #endregion

        #region IViewPresenter Members
        private object _detailsPanel;

        public object View
        {
            get 
            {
                // Kickoff Connection process if object has not been connected before
                if (_server.Security == null)
                {
                    // A null Security is treated as never connected, so the connection runs in the
                    // background and View returns at once with the progress panel.
                    SetupAndRunBackgroundWorker(this,null);
                }
                else if (!_server.ValidServer )
                {
                    // Already connected but with an invalid version: the retry view is shown with
                    // whatever title it last had.
                    DetailsPanel = _retryView;
                }
                else
                {
                    // Every read of View repeats this choice, so the tabs are rebuilt on each
                    // read.
                    BuildDetailsView();
                }
                return _view;
            }
        }
        #endregion

        #region IHeader Members

        public string ShortName
        {
            // Both names read the server's Name live on each access.
            get { return _server.Name; }
        }

        public string LongName
        {
            get { return _server.Name; }
        }

        #endregion

        #region IIconic Members

        public ImageSource SmallIcon
        {
            get { return _iconSvc.GetIcon("Navigation/IntegrationServer16.png"); }
        }

        public ImageSource LargeIcon
        {
            get { return _iconSvc.GetIcon("Navigation/IntegrationServer24.png"); }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes each tab that implements IDisposable, then the container this presenter was
        /// given, so the container must not be used after disposal.
        /// </summary>
        public void Dispose()
        {  
            //Dispose Management Server tabs
            foreach (object o in _tabs)
            {
                var disposable = o as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
            }

            if (_container != null)
                _container.Dispose();
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}

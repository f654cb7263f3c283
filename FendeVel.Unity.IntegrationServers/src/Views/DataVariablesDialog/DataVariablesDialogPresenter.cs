/*
 * Runs a real-time data or process service once as a test inside a dialog and shows what came
 * back. The properties here forward to an inner presenter that owns the input and output views.
 * The OK button, relabelled for testing, locks editing and starts a BackgroundWorker. Its
 * completion handler either reports an exception in a message box or copies the service's output
 * into the inner presenter, then unlocks the buttons. Stop detaches that handler, so a run still
 * in progress ends without updating the dialog.
 */
using FendeVel.Framework.Commands;
using FendeVel.Framework.Logging;
using FendeVel.Framework.Repository.Commands;
using FendeVel.Framework.Views.AbstractDialog;
using FendeVel.Framework.Views.AbstractEntityDialog;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Properties;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;

namespace FendeVel.Unity.IntegrationServers.Views.DataVariablesDialog
{
    public class DataVariablesDialogPresenter : AbstractDialogPresenter, IDataVariablesDialogPresenter
    {
        private static ILog _log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.Namespace);
        private IUnityContainer _container;
        private IDataVariablesPresenter _presenter;
        private IManagementServersService _serverSvc;
        private BackgroundWorker _worker;
        private IMessageBoxService _msgSvc;
        /// <summary>
        /// Holds the error of the latest completed test, or null; every completion overwrites it.
        /// </summary>
        private Exception backgroundException;
        public DataVariablesDialogPresenter(IUnityContainer container, IDataVariablesPresenter presenter, IManagementServersService serverSvc, IMessageBoxService msgSvc):base(container)
        {
            _container = container;
            _presenter = presenter;
            Content = _presenter.View;

            _presenter.IsEditable = true;

            _serverSvc = serverSvc;
            _msgSvc = msgSvc;

            _dialog.MinimizeVisibility = Visibility.Visible;
            _dialog.MaximizeVisibility = Visibility.Visible;

            // OK and Cancel are reused as the Test and Close buttons; ExecuteOK below replaces the
            // OK behaviour.
            OK.Text = Properties.Resources.DataVariablesDialogPresenterTestText;
            Cancel.Text = Properties.Resources.DataVariablesDialogPresenterCloseText;

            // Created enabled and inserted as the second button, then disabled below until a test
            // is running.
            Stop = new ButtonCommand(ExecuteStop, Properties.Resources.DataVariablesDialogPresenterStopText) { IsEnabled = true };

            ButtonCommands.Insert(1, Stop);

            OK.IsEnabled = true;
            Stop.IsEnabled = false;
        }

        public ButtonCommand Stop { get; private set; }

        /// <summary>
        /// Must be set before a test starts: the worker and the completion handler both read its
        /// ContainerType, and the error message reads its Name through IEntity.
        /// </summary>
        public IDMSEntity Job { get; set; }
        public ObservableCollection<IDmsVariableNameValuePair> InputVariables
        {
            get
            {
                return _presenter.InputVariables;
            }
            set
            {
                _presenter.InputVariables = value;
            }
        }
        public ObservableCollection<IDmsVariableNameValuePair> OutputVariables
        {
            get
            {
                return _presenter.OutputVariables;
            }
            set
            {
                _presenter.OutputVariables = value;
            }
        }
        public IDmsRtDataTable InputData
        {
            get
            {
                return _presenter.InputData;
            }
            set
            {
                _presenter.InputData = value;
            }
        }
        public IDmsRtDataTable OutputData
        {
            get
            {
                return _presenter.OutputData;
            }
            set
            {
                _presenter.OutputData = value;
            }
        }
        public bool IsVariablesVisible
        {
            get
            {
                return _presenter.IsVariablesVisible;
            }
            set
            {
                _presenter.IsVariablesVisible = value;
            }
        }
        public bool IsDataVisible
        {
            get
            {
                return _presenter.IsDataVisible;
            }
            // Showing data also switches the help page: data services get the data-service topic,
            // and otherwise the process-service topic is used.
            set
            {
                _presenter.IsDataVisible = value;
                if (value)
                {
                    this.HelpBook = FendeVel.Framework.Views.Help.HelpBooks.unity_integrationservers_ui_index;
                    this.HelpFile = "dis_ui_data_serv.html";
                }
                else
                {
                    this.HelpBook = FendeVel.Framework.Views.Help.HelpBooks.unity_integrationservers_ui_index;
                    this.HelpFile = "dis_ui_proc_serv.html";
                }
            }
        }

        /// <summary>
        /// Buttons and editing are locked before the worker starts, so inputs cannot change while
        /// the background thread reads them and a second test cannot start.
        /// </summary>
        protected override void ExecuteOK()
        {
            OK.IsEnabled = false;
            Stop.IsEnabled = true;
            Cancel.IsEnabled = false;
            _presenter.IsEditable = false;

            // Clearing first means an error or a stopped run leaves the outputs empty instead of
            // showing the previous test's results.
            _presenter.ClearOutputs();

            // A new worker is made for each test, so the handler detached by Stop never sees the
            // next run.
            _worker = new BackgroundWorker();
            _worker.WorkerSupportsCancellation = true;
            _worker.RunWorkerCompleted += HandleTestCompleted;
            _worker.DoWork += Test_DoWork;
            _worker.RunWorkerAsync();
        }
        
        /// <summary>
        /// Runs off the UI thread. The exception is passed on as this run's result instead of
        /// rethrown, so the completion handler can report it. Any other container type leaves
        /// Result null, so nothing is shown.
        /// </summary>
        private void Test_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if ("RealTimeDataService".Equals(Job.ContainerType))
                {
                    e.Result = _serverSvc.RunRtDataService(Job, InputVariables, InputData);
                }
                else if ("RealTimeProcessService".Equals(Job.ContainerType))
                {
                    e.Result = _serverSvc.RunRtProcessService(Job, InputVariables);
                }
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }
        private void HandleTestCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the thread that started the worker, here the UI thread, so it may set the
            // inner presenter's outputs directly. An exception arrives in Result rather than in
            // e.Error because Test_DoWork catches it.
            backgroundException = e.Result as Exception;
            if (backgroundException != null)
            {
                _log.Debug(backgroundException.Message, backgroundException);
                _msgSvc.Show(
                        String.Format(Properties.Resources.ManagementServersServiceRunRealTimeServiceErrorText, (Job as IEntity).Name, backgroundException.Message),
                        String.Format(Properties.Resources.ManagementServersServiceRunRealTimeServiceErrorTitle, (Job as IEntity).Name),
                        MessageBoxButton.OK,
                        MessageBoxImage.Hand);
                this.AsWindow().Activate();
            }
            else if (e.Result != null)
            {
                if ("RealTimeDataService".Equals(Job.ContainerType))
                {
                    // Data services return a table plus output variables, and both are passed to
                    // the inner presenter.
                    IRunRtDataServiceResult result = e.Result as IRunRtDataServiceResult;
                    OutputData = result.DataTable;
                    OutputVariables = result.OutVarValues;
                }
                else if ("RealTimeProcessService".Equals(Job.ContainerType))
                {
                    // Process services return a plain sequence of name-value pairs, which is
                    // copied into a new ObservableCollection because OutputVariables takes that
                    // type.
                    ObservableCollection<IDmsVariableNameValuePair> result = new ObservableCollection<IDmsVariableNameValuePair>();
                    foreach (IDmsVariableNameValuePair right in e.Result as IEnumerable<IDmsVariableNameValuePair>)
                    {
                        result.Add(right);
                    }
                    OutputVariables = result;
                }
            }

            // Reached both on success and on error, so the dialog returns to its idle state after
            // either.
            Stop.IsEnabled = false;
            OK.IsEnabled = true;
            Cancel.IsEnabled = true;
            _presenter.IsEditable = true;

            _worker.Dispose();
        }
        private void ExecuteStop()
        {
            // With the handler detached, the running DoWork still finishes but its result and any
            // exception are dropped; Dispose does not stop the background call.
            _worker.RunWorkerCompleted -= HandleTestCompleted;
            _worker.Dispose();

            Stop.IsEnabled = false;
            OK.IsEnabled = true;
            Cancel.IsEnabled = true;
            _presenter.IsEditable = true;
        }

        protected override void Dispose()
        {
            base.Dispose();
            // The inner presenter is disposed after the base dialog, and it in turn disposes its
            // data and variables presenters.
            _presenter.Dispose();
        }

        /// <summary>
        /// Public entry to the protected Dispose for callers outside the class hierarchy.
        /// </summary>
        public void ForceDispose()
        {
            this.Dispose();
        }
    }
}

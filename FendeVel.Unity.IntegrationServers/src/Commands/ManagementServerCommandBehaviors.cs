/*
 * Carries out user commands on integration servers and their jobs. Each command becomes calls on
 * the management servers service, event aggregator publications, or dialogs resolved from the
 * Unity container. Tree actions such as refresh, expand and find only publish events for other
 * listeners. Server, job and repository actions call the service and then publish refresh,
 * run-started or deleted events. Around each message box or dialog the container's timer service
 * is stopped and then started again, by a finally block or by a catch that restarts it. Dialogs
 * take their owner window from View, which has to be set before Run, TestService or Remove are
 * called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;

using FendeVel.Unity.Common;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.Views;
using FendeVel.Unity.Common.Views.ProfileRunJobView;
using FendeVel.Unity.IntegrationServers.Events;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.IntegrationServers.Views.DataVariablesDialog;
using FendeVel.Unity.Common.Events;
using FendeVel.Framework.Logging;
using System.Reflection;
using FendeVel.Unity.Common.PresentationModels;

namespace FendeVel.Unity.IntegrationServers.Commands
{
    public class ManagementServerCommandBehaviors : IManagementServerCommandBehaviors
    {
        /// <summary>
        /// The logger is named after the namespace of this class, not its full type name.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        public ManagementServerCommandBehaviors(IUnityContainer container, IEventAggregator aggregator, IManagementServersService serverSvc)
        {
            _container = container;
            _aggregator = aggregator;
            _serverSvc = serverSvc;
        }

        IUnityContainer _container;
        IEventAggregator _aggregator;
        IManagementServersService _serverSvc;

        /// <summary>
        /// Run, TestService and Remove read this through GetParentWindow to find the owner of their
        /// dialogs, so it must be assigned before those commands run.
        /// </summary>
        public object View
        { get; set; }
        public void Refresh()
        {
            // The payload is null because the event itself is the request; ImportFromRepository
            // reuses this after a successful transport.
            _aggregator.GetEvent<RefreshDMSEvent>().Publish(null);
        }
        public void ExpandAll(IList<IDMSEntity> servers)
        {
            // Publishes one expand event per entity, in list order; an empty list publishes
            // nothing.
            foreach (var server in servers)
            {
                _aggregator.GetEvent<ExpandDMSEntityInDMSTreeEvent>().Publish(server);
            }
        }

        public void UnloadProcesses(IList<IDMSEntity> servers)
        {
            foreach (var entity in servers)
            {
                var server = entity as IISEntity;
                _serverSvc.UnloadProcesses(server);
            }
        }
        public void RetryLogin(IList<IDMSEntity> servers)
        {
            // Declared once outside the loop; each ConnectServer call overwrites it through its
            // out parameter, so an error text from an earlier server does not carry over.
            string authError = null;
            foreach(var entity in servers)
            {
                // The first entity that is not an IISEntity ends the whole method, so later
                // entities in the list are not retried and get no refresh event.
                if (!(entity is IISEntity server))
                    return;

                //Server is already connected with auth
                //If Security != null then we have used auth here
                //If password has changed
                if (server.Security != null)
                {
                    // A non-null Security means credentials were used before, so they are cleared
                    // first and the connect below does not reuse them.
                    _serverSvc.ClearCredentials(server);
                }

                bool connectSuccessful;
                try
                {
                    connectSuccessful = _serverSvc.ConnectServer(server,out authError);

                    // There are three outcomes: success shows a confirmation, failure with error
                    // text shows that text as an error, and failure with a null or empty error
                    // shows nothing.
                    if (connectSuccessful)
                    {
                        var messageBox = _container.Resolve<IMessageBoxService>();
                        var timer = _container.Resolve<ITimerService>();
                        timer.Stop();
                        messageBox.Show(String.Format(Properties.Resources.ChangeCredentialsUnsecureConnectSuccess, server.Name),
                            Properties.Resources.ChangeCredentialsUnsecureConnectSuccessTitle);
                        timer.Start();
                    }
                    else if (!string.IsNullOrEmpty(authError))
                    {
                        var timer = _container.Resolve<ITimerService>();
                        timer.Stop();
                        _container.Resolve<IMessageBoxService>().Show(authError, Properties.Resources.ConfigDialogPresenterErrorLabel, MessageBoxButton.OK, MessageBoxImage.Error);
                        timer.Start();
                    }
                }
                catch (Exception)
                {
                    // When connecting throws, authentication is tried first and then an unsecured
                    // fallback. With no domain and no token, the auth step is skipped and the
                    // server reconnects unsecured. With a domain and successful auth,
                    // userNameError stays null and nothing more happens. When a token is required,
                    // the server never falls back to an unsecured connection.
                    string userNameError = null;
                    //the server requires a username/password but it wasn't provided
                    if (server.Domain != null || server.RequiresGARRETRAToken)
                    {
                        //Display the username/password dialog
                        _serverSvc.ConnectToServerWithAuth(server, out userNameError);
                    }
                    //Without a GARRETRA token, fall back when no domain is set or the authentication reported an error
                    if (!server.RequiresGARRETRAToken && (server.Domain == null || userNameError != null))
                    {
                        //Connect unsecured
                        _serverSvc.ReConnectServer(server, true);
                    }
                }
                // Published after every server attempt, whatever the outcome, so the tree shows
                // each connection result.
                _aggregator.GetEvent<RefreshDMSEvent>().Publish(null);
            }
        }
        /// <summary>
        /// run the selected job
        /// </summary>
        /// <param name="entity"></param>
        public void Run(IDMSEntity entity)
        {
            try
            {
                // Only the literal container types Batch and Profile run anything. Any other type,
                // including the null ContainerType of a server definition, falls through silently.
                if ("Batch".Equals(entity.ContainerType))
                {
                    _serverSvc.RunArchJob(entity);
                }
                else if ("Profile".Equals(entity.ContainerType))
                {
                    IRunJobDialogPresenter dialog = _container.Resolve<IRunJobDialogPresenter>();
                    dialog.Owner = this.View.GetParentWindow(); ;
                    dialog.Title = String.Format(Properties.Resources.CommandsRunProcessTitle, entity.Name);

                    var timer = _container.Resolve<ITimerService>();
                    timer.Stop();
                    // Variables are collected and the job started only when the dialog returns
                    // true; a cancelled dialog just restarts the timer.
                    if (dialog.Show())
                    {
                        IList<IDmsVariableNameValuePair> vars = new List<IDmsVariableNameValuePair>();
                        foreach (IMacroVarPM pair in dialog.MacroVariables)
                        {
                            // Each macro variable is sent as a string pair with the flag false, in
                            // dialog order.
                            vars.Add(new DmsVariableNameStringValuePair(pair.Name, pair.Value, false));
                        }

                        _serverSvc.RunProfileJob(entity, dialog.Append, entity.Name, dialog.Description, false, vars);
                        _aggregator.GetEvent<RunStartedEvent>().Publish(entity);
                    }
                    timer.Start();
                }
            }
            catch (Exception ex)
            {
                // Any failure ends here, including one thrown after the timer was stopped in the
                // Profile branch. The catch stops and restarts the timer, so it is running again
                // afterwards.
                _log.Debug(ex.Message, ex);
                ITimerService timer = _container.Resolve<ITimerService>();
                timer.Stop();
                MessageBox.Show(String.Format(Properties.Resources.RunJobFailedText, ex.Message), Properties.Resources.RunJobFailedTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                timer.Start();
            }
        }

        public void CreateJobWSDL(IDMSEntity entity)
        {
            try
            {
                // Only the two real-time service types get a WSDL; other entities are ignored
                // without a message.
                if (entity.ContainerType == "RealTimeDataService" ||
                        entity.ContainerType == "RealTimeProcessService")
                {
                    var timer = _container.Resolve<ITimerService>();
                    timer.Stop();
                    _serverSvc.CreateWSDL(entity);
                    timer.Start();
                }
            }
            catch (Exception ex)
            {
                // If CreateWSDL throws after the timer was stopped, this branch stops it again and
                // restarts it, so the timer ends up running.
                _log.Debug(ex.Message, ex);
                var timer = _container.Resolve<ITimerService>();
                timer.Stop();
                MessageBox.Show(String.Format(Properties.Resources.CreateWSDLErrorMessageText, ex.Message),
                    Properties.Resources.CreateWSDLErrorTitleText, MessageBoxButton.OK, MessageBoxImage.Error);
                timer.Start();
            }
        }

        public void CopyWSDLTo(IDMSEntity entity)
        {
            try
            {
                if (entity.ContainerType == "RealTimeDataService" ||
                       entity.ContainerType == "RealTimeProcessService")
                {
                    var timer = _container.Resolve<ITimerService>();
                    timer.Stop();
                    _serverSvc.CopyWSDLTo(entity);
                    timer.Start();
                }
            }
            catch (Exception ex)
            {
                _log.Debug(ex.Message, ex);
                var timer = _container.Resolve<ITimerService>();
                timer.Stop();
                // The error text takes the entity name and the exception message as its two
                // arguments.
                MessageBox.Show(String.Format(Properties.Resources.CopyWSDLToErrorMessageText, entity.Name, ex.Message),
                    Properties.Resources.CopyWSDLToErrorTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                timer.Start();
            }
        }

        public void TestService(IDMSEntity entity)
        {
            IDataVariablesDialogPresenter dialog = null;
            IDmsRtDataTable new_dt = null;
            ObservableCollection<IDmsVariableNameValuePair> new_dt_vars = null;
            try
            {
                // A real-time data service supplies a list whose first item is the input data
                // table and whose second is its variable list. A process service supplies only
                // variables. Other types reach the dialog with neither input set.
                if (entity.ContainerType == "RealTimeDataService")
                {
                    IList<object> lst = _serverSvc.GetStartingData(entity);
                    new_dt = lst[0] as IDmsRtDataTable;
                    // The variable list is copied into an observable collection before it is
                    // handed to the dialog.
                    new_dt_vars = new ObservableCollection<IDmsVariableNameValuePair>(lst[1] as IList<IDmsVariableNameValuePair>);
                }
                else if (entity.ContainerType == "RealTimeProcessService")
                {
                    new_dt_vars = _serverSvc.GetStartingVariables(entity);
                }
                dialog = _container.Resolve<IDataVariablesDialogPresenter>();
                dialog.Owner = this.View.GetParentWindow(); ;
                dialog.Height = 450;
                dialog.Width = 600;
                dialog.Job = entity;
                dialog.IsModal = false;
                if (entity.ContainerType == "RealTimeDataService")
                {
                    dialog.Title = String.Format(Properties.Resources.CommandsTestRealTimeDataServiceTitle, entity.Name);
                    dialog.IsDataVisible = true;
                    dialog.IsVariablesVisible = true;
                    dialog.InputData = new_dt;
                    dialog.InputVariables = new_dt_vars;
                }
                else if (entity.ContainerType == "RealTimeProcessService")
                {
                    dialog.Title = String.Format(Properties.Resources.CommandsTestRealTimeProcessServiceTitle, entity.Name);
                    dialog.IsDataVisible = false;
                    dialog.IsVariablesVisible = true;
                    dialog.InputVariables = new_dt_vars;
                }
                var timer = _container.Resolve<ITimerService>();
                timer.Stop();
                dialog.Show();
                timer.Start();
            }
            catch (Exception ex)
            {
                _log.Debug(ex.Message, ex);
                var timer = _container.Resolve<ITimerService>();
                timer.Stop();
                MessageBox.Show(String.Format(Properties.Resources.TestServiceFailedText, ex.Message), Properties.Resources.TestServiceFailedTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                timer.Start();
                // If the failure came after the dialog was resolved, the dialog is force-disposed
                // so a half-configured one is not left alive.
                if (dialog != null)
                    dialog.ForceDispose();
            }
        }
        public void FindInLeftPane(IDMSEntity pm)
        {
            // A null entity is ignored rather than published.
            if (pm != null)
            {
                _aggregator.GetEvent<FindDMSEntityInDMSTreeEvent>().Publish(pm);
            }
        }
        public void ImportFromFile()
        { }

        public void ImportFromRepository(IDMSEntity entity)
        {
            // The timer is stopped before the transport and restarted in finally even if the
            // service throws. Exceptions are not caught here and reach the caller.
            ITimerService timer = _container.Resolve<ITimerService>();
            timer.Stop();
            try
            {
                if (_serverSvc.TransportRepositoryItemsToDMS(entity))
                {
                    Refresh();
                }
            }
            finally
            {
                timer.Start();
            }
        }

        public void ExportAsFile(IList<IDMSEntity> items)
        { }

        public void ExportToRepository(IList<IDMSEntity> items)
        {
            ITimerService timer = _container.Resolve<ITimerService>();
            IMessageBoxService dialog = _container.Resolve<IMessageBoxService>();
            // An empty selection only shows an error box and returns before any browser opens.
            if (items.Count < 1)
            {
                timer.Stop();
                dialog.Show(Properties.Resources.ExportToRepositoryNoItemsError, Properties.Resources.ExportToRepositoryErrorTitle,
                                 MessageBoxButton.OK, MessageBoxImage.Error);
                timer.Start();
                return;
            }
            timer.Stop();
            try
            {
                IEntitiesDialogPresenter browser = _container.Resolve<IEntitiesDialogPresenter>();
                browser.Mode = EntitiesDialogMode.SelectLocation;
                browser.Type = "Folder";
                // The browser is limited to folder entities and is preset with the current
                // folder's name when there is one.
                browser.EntitiesFilter = (path => path.ObjectType == "Folder");
                browser.Title = Properties.Resources.ExportToRepositoryTitle;
                browser.Owner = Application.Current.MainWindow;
                var localF = browser.Folder;
                if (localF != null)
                    browser.Name = localF.Name;
                IRepositoryEntity folder = null;
                // The transport runs only when the browser is confirmed; the chosen path is first
                // resolved to a repository folder.
                if (browser.Show())
                {
                    folder = _container.Resolve<IFoldersService>().GetEntityByPathURL(browser.Path);
                    _serverSvc.TransportDMSEntitiesToRepository(items, folder);
                }
            }
            finally
            {
                timer.Start();
            }
        }

        public void Remove(IList<IDMSEntity> items)
        {
            IMessageBoxService messageService = _container.Resolve<IMessageBoxService>();
            var _timerService = _container.Resolve<ITimerService>();
            _timerService.Stop();
            try
            {
                // Needs at least one item, since a single item is named through items[0]. Two or
                // more items show the count instead, for example 3 items gives the plural message
                // with 3.
                string msg = items.Count > 1 ? String.Format(Properties.Resources.DMSEntityRemoveMessage, items.Count) : String.Format(Properties.Resources.DMSEntitySingleRemoveMessage, items[0].Name);

                // Any answer other than Yes returns without deleting; the finally block still
                // restarts the timer.
                if (messageService.Show(this.View.GetParentWindow(), msg, Properties.Resources.DMSEntityRemoveTitle, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) != MessageBoxResult.Yes)
                {
                    return;
                }

                foreach (var item in items)
                {
                    // Items are deleted one at a time. A failed delete shows an error for that
                    // item and the loop moves on, so some items may be deleted and others kept.
                    if (this._serverSvc.DeleteEntity(item))
                    {
                        this._aggregator.GetEvent<DMSEntityDeletedEvent>().Publish(item);
                    }
                    else
                    {
                        messageService.Show(this.View.GetParentWindow(), String.Format(Properties.Resources.DeleteErrorText, item.Name), Properties.Resources.DeleteErrorTitle);
                    }
                }
            }
            finally
            {
                _timerService.Start();
            }
        }
    }
}

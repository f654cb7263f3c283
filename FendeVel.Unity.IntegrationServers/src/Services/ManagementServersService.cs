/*
 * Routes UI requests about data management servers to one job service per configured server.
 * GetServers lazily loads the server definitions; InitServers then resolves one
 * IDataMgmtServerJobService per definition, stores it under the ID the service reports and writes
 * that ID back into the definition's SvcID. Every later call looks up the job service through the
 * SvcID carried by the entity it receives, so an unknown ID surfaces as a KeyNotFoundException,
 * which some methods turn into a message and others pass on. The connect methods check the server
 * version, write version and security state onto the server entity, create the shared timer
 * service and publish ServerConnectedEvent. A modal message or dialog is usually shown with the
 * timer service paused, and Dispose releases every job and security service.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using System.Windows;
using System.IO;
using System.Linq;

using FendeVel.Unity.Common.Views.AuthenticationDialog;
using FendeVel.Framework.Logging;
using System.Collections.ObjectModel;
using FendeVel.Unity.IntegrationServers.Views.ExportToDMSWizard;
using FendeVel.Unity.IntegrationServers.Views.DMSEntityRunHistoryView;
using FendeVel.Unity.IntegrationServers.Properties;
using FendeVel.Unity.IntegrationServers.Views.GetWsdlOptionsView;
using FendeVel.Unity.IntegrationServers.Views.ExportStatusDialog;
using FendeVel.Unity.IntegrationServers.Views.ImportWizard;
using FendeVel.Unity.IntegrationServers.Views.RunJobVariablesView;
using FendeVel.Unity.DotNetBaseCpp;
using FendeVel.Unity.Repository;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.Common.MessageBox;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Miscellaneous;
using FendeVel.Unity.Common.Events;
using FendeVel.Unity.IntegrationServers.Events;

namespace FendeVel.Unity.IntegrationServers.Services
{
    /// <summary>
    /// Also serves as the navigation source for the server tree: GetChildren, AllowsChildren and
    /// GetParent decide the tree shape from the entity Type strings.
    /// </summary>
    public class ManagementServersService : IManagementServersService, INavigationService<IDMSEntity>, IDisposable
    {
        /// <summary>
        /// The logger is named after the declaring type's namespace rather than the type itself.
        /// </summary>
        private ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);

        // ManagementServers.ServerMgmtDictionary
        private Dictionary<string, IDataMgmtServerJobService> _serverMgmtDictionary = new Dictionary<string, IDataMgmtServerJobService>();
        // ManagementServers.SecurityAdminServices (if we allow the ability to query from the FDMS server)
        private Dictionary<string, IDmsSecurityAdminService> _securityAdminDictionary = new Dictionary<string, IDmsSecurityAdminService>();

        /// <summary>
        /// Its signature matches ReConnectServer, so ConnectPrompt can wrap that method and pass it
        /// to the WPF dispatcher.
        /// </summary>
        public delegate void PromptForConnect(IISEntity server, bool displayMessage);

        private IUnityContainer _container;
        private IManagementServerDefinitionsService _serverDefSvc;
        private IMessageBoxService _msgSvc;
        private IEventAggregator _aggregator;
        /// <summary>
        /// Set only by CreateTimerService after the first successful connection; the other methods
        /// resolve ITimerService from the container each time they need it.
        /// </summary>
        private ITimerService _timerService;

        /// <summary>
        /// Re-entrancy flag for the connect methods: each returns at once while it is true, and
        /// each clears it in a finally block.
        /// </summary>
        private bool _isRefreshing;

        /// <summary>
        /// The setter only stores a changed value and raises no notification.
        /// </summary>
        public bool ISRefreshing
        {
            get
            {
                return _isRefreshing;
            }
            set
            {
                if (_isRefreshing != value)
                {
                    _isRefreshing = value;
                }
            }
        }
        /// <summary>
        /// True once InitServers has succeeded through GetServers; Refresh does not update it.
        /// </summary>
        private bool _loaded;

        /// <summary>
        /// Server definitions are not loaded here; loading waits for the first GetServers call. The
        /// subscription makes a user change rebuild the job services, and Dispose removes it.
        /// </summary>
        public ManagementServersService(IUnityContainer container, IManagementServerDefinitionsService serverDefSvc, IMessageBoxService msgSvc, IEventAggregator aggregator)
        {
            _loaded = false;
            _container = container;
            _serverDefSvc = serverDefSvc;
            _msgSvc = msgSvc;
            _aggregator = aggregator;
            _aggregator.GetEvent<Common.Events.OMRUserChangedEvent>().Subscribe(Refresh);
        }

        /// <summary>
        /// Returns the result of LoadServers. On false the dictionary stays empty, so every SvcID
        /// lookup fails until a later load succeeds. On true each definition gets a fresh job
        /// service initialized with its host and port, and its SvcID is overwritten with that
        /// service's ID. Two services reporting the same ID make Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        private bool InitServers()
        {
            _serverMgmtDictionary.Clear();
            bool initialized = _serverDefSvc.LoadServers();
            if (initialized)
            {
                foreach (var entity in _serverDefSvc.Servers)
                {
                    IDataMgmtServerJobService server = _container.Resolve<IDataMgmtServerJobService>();
                    server.Initialize(entity.Server, entity.Port);
                    entity.SvcID = server.ID;
                    _serverMgmtDictionary.Add(server.ID, server);
                }
            }
            return initialized;
        }

        /// <summary>
        /// Handler for OMRUserChangedEvent. The event payload is ignored, and the InitServers
        /// result is discarded, so _loaded keeps its previous value.
        /// </summary>
        private void Refresh(string blah)
        {
            InitServers();
        }

        #region ioimplinterface
        /// <summary>
        /// Retrieves version information for the specified server. 
        /// </summary>
        /// <param name="server">Referenced server.</param>
        /// <returns>The server version information, or null on failure.</returns>
        public IServerVersionInfoEx GetAdditionalInformationForServer(IISEntity server)
        {
            // An unknown SvcID throws KeyNotFoundException inside the try, so it is reported
            // through the same message as a failed version query.
            try
            {
                return _serverMgmtDictionary[server.SvcID].GetServerVersion();
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                // The timer service is paused while the modal message box is open and started
                // again after it closes; most error paths below follow the same pattern.
                ITimerService s = _container.Resolve<ITimerService>();
                s.Stop();
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceGetAdditionalInformationForServerErrorText, server.Name, ex.Message), string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceGetAdditionalInformationForServerErrorTitle), MessageBoxButton.OK, MessageBoxImage.Hand);
                s.Start();
            }
            return null;
        }

        /// <summary>
        /// Provides a filesystem stream reader to the specified log file. 
        /// </summary>
        /// <param name="history">The run history entry.</param>
        /// <returns>If successful a StreamReader containing the log file.</returns>
        public StreamReader GetLogInformation(IDMSRunHistory history)
        {
            try
            {
                IDataMgmtServerJobService server = _serverMgmtDictionary[history.SvcID];

                // GetJobLogs takes a list, so the single history is wrapped in a one-item list.
                IList<IDMSRunHistory> runHistories = new List<IDMSRunHistory>();
                runHistories.Add(history);
                IDmsStreamedFileCollection files = server.GetJobLogs(runHistories);
                // Only the first returned log is used. An empty collection falls through to return
                // null, just as an exception does.
                if (files.JobLogs.Count > 0)
                {
                    return files.JobLogs[0];
                }
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                ITimerService s = _container.Resolve<ITimerService>();
                s.Stop();
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceGetLogInformationErrorText, history.Name, ex.Message), string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceGetLogInformationErrorTitle), MessageBoxButton.OK, MessageBoxImage.Hand);
                s.Start();
            }
            return null;
        }

        /// <summary>
        /// Provides the state information of the specified job on the referenced server. 
        /// </summary>
        /// <param name="history">The history entry for the job in question.</param>
        /// <param name="filename">The (local) name of the file to write to.</param>
        /// <returns>True if the state information was written.</returns>
        public bool GetStateInformation(IDMSRunHistory history, string filename, out string error)
        {
            // Unlike its neighbours, this method shows no message box. A failure is logged and
            // handed back through error, and the method returns false.
            error = null;
            try
            {
                return (_serverMgmtDictionary[history.SvcID].GetJobState(history, filename));
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                error = ex.Message;
            }
            return false;
        }

        public IEnumerable<IDMSEntity> GetConnections(IISEntity server)
        {
            IEnumerable<IDMSEntity> ents = null;
            try
            {
                // On success the service's result is returned as is; only a failure is replaced by
                // the empty list created in the catch block.
                ents = _serverMgmtDictionary[server.SvcID].GetDmsDnsConnectionEntities();
            }
            catch (Exception ex)
            {
                ITimerService s = _container.Resolve<ITimerService>();
                s.Stop();
                log.Debug("Error encountered retrieving connections " + ex.Message, ex);
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceGetConnectionsErrorText, server.Name, ex.Message), string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceGetConnectionsErrorTitle), MessageBoxButton.OK, MessageBoxImage.Hand);
                s.Start();
                return new List<IDMSEntity>();
            }
            return ents;
        }
        public IEnumerable<IDMSEntity> GetOdbcSavedCredentials(IISEntity server)
        {
            // The lookup sits outside the try, so an unknown SvcID throws to the caller instead of
            // producing the empty list.
            IDataMgmtServerJobService dms = _serverMgmtDictionary[server.SvcID];
            IEnumerable<IDMSEntity> ents = null;
            try
            {
                // A failure here is only logged at debug level and turned into an empty list; the
                // user sees no message.
                ents = dms.GetDmsDnsSavedConnectionEntities(true);  // pass true to navigate to DSN folder first
            }
            catch (Exception ex)
            {
                log.Debug("Error encountered retrieving ODBC Saved Connections " + ex.Message);
                return new List<IDMSEntity>();
            }

            return ents;
        }

        /// <summary>
        /// Only the first call resolves the service and marks it logged in; later calls, made after
        /// each successful connection, change nothing.
        /// </summary>
        private void CreateTimerService()
        {
            if (_timerService == null)
            {
                _timerService = _container.Resolve<ITimerService>();
                _timerService.IsLoggedIn = true;
            }
        }

        /// <summary>
        /// Passing null entities makes the full overload choose the import wizard, and its out
        /// values are discarded.
        /// </summary>
        public bool TransportRepositoryItemsToDMS(IDMSEntity targetFolder)
        {
            IList<IDMSEntity> notUsed;
            string notUsed2;
            return TransportRepositoryItemsToDMS(targetFolder, null, out notUsed, out notUsed2);
        }

        /// <summary>
        /// Returns true only when the wizard reports at least one item transported. The out values
        /// are read from the presenter after Show returns and before the using block disposes the
        /// transport service.
        /// </summary>
        public bool TransportRepositoryItemsToDMS(IDMSEntity targetFolder, IList<IRepositoryEntity> repositoryEntities, out IList<IDMSEntity> dmsEntities, out string dmsServerName)
        {
            int numberSuccessfullyTransported;
            using (ImportFromRepositoryService svc = _container.Resolve<ImportFromRepositoryService>())
            {
                svc.TargetFolder = targetFolder;
                svc.Entities = repositoryEntities;
                svc.ManagementServersService = this;

                ITransportWizardPresenter presenter = null;                    
                // A non-empty list of repository entities selects the export-to-DMS wizard. A null
                // or empty list selects the import wizard.
                if (repositoryEntities != null && repositoryEntities.Count > 0)
                {
                    presenter = _container.Resolve<ExportToDMSWizardPresenter>();
                }
                else
                {
                    presenter = _container.Resolve<ImportWizardPresenter>();
                }

                presenter.TransportService = svc;
                presenter.Owner = Application.Current.MainWindow;
                ITimerService s = _container.Resolve<ITimerService>();
                s.Stop();
                presenter.Show();
                s.Start();
                // Read inside the using block because svc is disposed when the block ends.
                numberSuccessfullyTransported = svc.NumberTransportedSuccessfully;
                dmsEntities = presenter.DMSEntities;
                dmsServerName = presenter.DMSServerName;
            }
            if (numberSuccessfullyTransported > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each entity is transported on its own, and a failure does not stop the loop. The three
        /// error lists grow together, so index i in errors, errorCodes and errorDetails describes
        /// the same failure. For example, 5 entities with 2 failures give count 3 and two items in
        /// each list.
        /// </summary>
        public void TransportRepositoryItemsToDMS(IList<IRepositoryEntity> entities, IDMSEntity toFolder, bool copyAndReplace, out IList<string> errors, out IList<int> errorCodes, out IList<string> errorDetails, out int count)
        {
            errors = new List<string>();
            errorCodes = new List<int>();
            errorDetails = new List<string>();
            count = 0;
            foreach (IRepositoryEntity entity in entities)
            {
                string error;
                int errorCode = 0;
                string errorDetail;
                TransportRepositoryEntityToDMS(entity, toFolder, copyAndReplace, out error, out errorCode, out errorDetail);
                // Success is judged only by an empty error string, because the callee leaves error
                // as String.Empty unless its catch block fills it.
                if (String.IsNullOrEmpty(error))
                {
                    count++;
                }
                else
                {
                    errors.Add(error);
                    errorCodes.Add(errorCode);
                    errorDetails.Add(errorDetail);
                }
            }
        }

        public void TransportRepositoryEntityToDMS(IRepositoryEntity entity, IDMSEntity toFolder, bool copyAndReplace, out string error, out int errorCode, out string errorDetail)
        {
            error = String.Empty;
            errorCode = 0;
            errorDetail = String.Empty;
            // If no repository object is found, this returns an empty string, and the FileInfo
            // constructor throws ArgumentException; that exception reaches the caller instead of
            // being reported through error.
            string repositoryFullpath = GetRepositoryFilesystemPath(entity);
            FileInfo fi = new FileInfo(repositoryFullpath);

            // The server path is the target folder path plus the local file name. For example, a
            // repository file C:\repo\load.ddf copied into folder path "jobs" becomes
            // "jobs\load.ddf".
            string dmsfullPath = Path.Combine(toFolder.Path, fi.Name);
            TransportRepositoryEntityToDMS(repositoryFullpath, toFolder.SvcID, toFolder.ContainerType, dmsfullPath, copyAndReplace, out error, out errorCode, out errorDetail);
        }

        public IDMSEntity TransportRepositoryEntityToDMS(string repositoryFullPath, string serverID, string dsmContainerType, string dmsFullPath, bool copyAndReplace, out string error, out int errorCode, out string errorDetail)
        {
            error = String.Empty;
            errorCode = 0;
            errorDetail = String.Empty;
            // The lookup is outside the try, so an unknown serverID throws KeyNotFoundException to
            // the caller.
            IDataMgmtServerJobService dms = _serverMgmtDictionary[serverID];

            try
            {
                // Returns the entity created on the server. Only DISClientException is turned into
                // error values and a null result; any other exception propagates.
                return dms.Upload(dsmContainerType, dmsFullPath, repositoryFullPath, copyAndReplace);
            }
            catch (DotNetDisCommClient.DISClientException ex)
            {
                errorCode = ex.ErrorCode;
                if ((ex.Detail != null) && (ex.Detail.Length > 0))
                {
                    // The detail is expected to contain a "|Detail=" marker. The offset of 8 skips
                    // exactly the length of that marker; the detail runs from there to the next "|"
                    // or the end, so a "|" right after the marker means the detail is empty.
                    int idx = ex.Detail.IndexOf("|Detail=");
                    if (idx != -1)
                    {
                        // For example, a Detail of "x|Detail=file locked|y" gives "file locked".
                        errorDetail = ex.Detail.Substring(idx + 8).Split('|')[0];
                    }
                }
                error = string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceErrorTransportingItemToDMS, repositoryFullPath, ex.Message);
                log.Error(error);
                return null;
            }
        }

        /// <summary>
        /// Folders in the selection are first flattened into the items they contain. The export is
        /// then started, and the status dialog, tied to the service's progress manager, is shown
        /// while it runs. The completion handler re-enables the dialog's finish state.
        /// </summary>
        public void TransportDMSEntitiesToRepository(IList<IDMSEntity> dmsEntities, IRepositoryEntity toFolder)
        {
            using (ExportToRepositoryService svc = _container.Resolve<ExportToRepositoryService>())
            {
                svc.Entities = GetEntities(dmsEntities);
                svc.TargetFolder = toFolder;
                svc.ManagementServersService = this;
                IExportStatusDialogPresenter dialog = _container.Resolve<IExportStatusDialogPresenter>();
                dialog.TransportService = svc;
                dialog.ProgressMgr = svc.ProgressMgr;
                dialog.TransportInProgress = true;
                // Attached before ExportToRepository starts so that a quick completion cannot be
                // missed. It runs when the export's RunWorkerCompletedEventArgs-style completion
                // fires.
                svc.ExportToRepositoryComplete += delegate(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
                {
                    dialog.UpdateCancelButtonComplete();
                    dialog.TransportInProgress = false;
                };

                svc.ExportToRepository();
                
                ITimerService s = _container.Resolve<ITimerService>();
                s.Stop();
                dialog.Show();
                s.Start();
            }
        }

        /// <summary>
        /// Recursive: each folder-typed entity is replaced by the flattened contents of its
        /// children, and every other entity is kept. The folders themselves are never in the
        /// result. For example, folder A holding job j1 and subfolder B holding j2 yields [j1, j2].
        /// </summary>
        private IList<IDMSEntity> GetEntities(IList<IDMSEntity> entities)
        {
            // Only export the entities in the 'Required' folders for the server.
            List<IDMSEntity> allEntities = new List<IDMSEntity>();
            foreach (IDMSEntity entity in entities)
            {
                if (entity.Type == "DMSRequiredFolder" ||
                    entity.Type == "DMSFolder" ||
                    entity.Type == "DMSRequiredDataServiceFolder" ||
                    entity.Type == "DMSDataServiceFolder" ||
                    entity.Type == "DMSRequiredProcessServiceFolder" ||
                    entity.Type == "DMSProcessServiceFolder")
                {
                    allEntities.AddRange(GetEntities(GetChildren(entity)));
                }
                else
                {
                    allEntities.Add(entity);
                }
            }
            return allEntities;
        }

        public void TransportDMSEntityToRepository(IDMSEntity dmsEntity, IRepositoryEntity toFolder, out string error)
        {
            // The target file name is taken from the last segment of the server-side path and
            // placed inside the repository folder's filesystem path.
            FileInfo fi = new FileInfo(dmsEntity.Path);
            string reposFullPath = Path.Combine(GetRepositoryFilesystemPath(toFolder), fi.Name);
            error = String.Empty;
            TransportDMSEntityToRepository(dmsEntity, reposFullPath, out error);
        }
        /// <param name="dmsEntity">dms entity to download from management server</param>
        /// <param name="reposFullPath">full path to local computer file</param>
        /// <param name="error">out parameter status of request</param>
        public void TransportDMSEntityToRepository(IDMSEntity dmsEntity, string reposFullPath, out string error)
        {
            error = String.Empty;
            IDataMgmtServerJobService dms = _serverMgmtDictionary[dmsEntity.SvcID];
            
            try
            {
                dms.Download(dmsEntity, reposFullPath);
            }
            catch (DotNetDisCommClient.DISClientException ex)
            {
                error = string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceErrorTransportingItemToRepository, reposFullPath, ex.Message);
                log.Error(error);
            }
        }

        public void GetExecutingJobInfo(IDMSRunHistory dmsEntity, string strFilePath, out string error)
        {
            // Passes 0 as the info flags.
            GetExecutingJobInfo(dmsEntity, strFilePath, 0, out error);
        }

        public void GetExecutingJobInfo(IDMSRunHistory dmsEntity, string strFilePath, int iInfoFlags, out string error)
        {
            // Here error stays null on success, whereas the transport methods use String.Empty;
            // callers should test with IsNullOrEmpty.
            error = null;
            IDataMgmtServerJobService dms = _serverMgmtDictionary[dmsEntity.SvcID];

            try
            {
                dms.GetExecutingJobInfo(dmsEntity.JobId, strFilePath, iInfoFlags);
            }
            catch (DotNetDisCommClient.DISClientException ex)
            {
                error = string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceGetExecutingJobInfoFileErrorText, strFilePath, iInfoFlags, ex.Message);
                log.Error(error);
            }
        }

        public StreamReader GetExecutingJobInfo(IDMSRunHistory dmsEntity, out string error)
        {
            // Passes 0 as the info flags.
            return GetExecutingJobInfo(dmsEntity, 0, out error);
        }

        /// <summary>
        /// Returns the stream from the server, or null when a DISClientException was caught, in
        /// which case error holds the formatted message.
        /// </summary>
        public StreamReader GetExecutingJobInfo(IDMSRunHistory dmsEntity, int iInfoFlags, out string error)
        {
            StreamReader streamObj = null;
            error = null;
            IDataMgmtServerJobService dms = _serverMgmtDictionary[dmsEntity.SvcID];
            try
            {
                streamObj = dms.GetExecutingJobInfo(dmsEntity.JobId, iInfoFlags);
            }
            catch (DotNetDisCommClient.DISClientException ex)
            {
                error = string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceGetExecutingJobInfoStreamErrorText, iInfoFlags, ex.Message);
                log.Error(error);
            }
            return streamObj;
        }

        #endregion

        #region helper methods

        /// <summary>
        /// Returns an empty string when the repository has no object for the entity. The repository
        /// object is disposed right after its path is read, so only the string outlives the call.
        /// </summary>
        private string GetRepositoryFilesystemPath(IRepositoryEntity entity)
        {
            string repositoryFullpath = string.Empty;
            IRepositoryService repositoryService = _container.Resolve<IRepositoryService>();
            IRepositoryObject obj = repositoryService.GetRepositoryObject(entity);
            if (obj != null)
            {
                repositoryFullpath = obj.GetFilesystemPath();
                obj.Dispose();
            }
            return repositoryFullpath;
        }

        /// <summary>
        /// The existing server copy is deleted first, and any delete failure is swallowed, so the
        /// upload runs whether or not the delete succeeded. The upload then runs with replace
        /// false.
        /// </summary>
        public void UploadSaveCredentialsToDMS(IISEntity server, string strLocalFileName, string baseFileName)
        {
            IDataMgmtServerJobService dms = _serverMgmtDictionary[server.SvcID];
            try
            {
                try
                {
                    dms.Delete("DSN Saved Connection", baseFileName);
                }
                catch (Exception)
                {
                }
                
                dms.Upload("DSN Saved Connection", baseFileName, strLocalFileName, false);
            }
            catch (Exception ex)
            {
                string message = "Error uploading DSN Saved Credential to DMS " + ex.Message;
                log.Error(message);
                // Errors here go straight to the WPF MessageBox instead of _msgSvc, and the timer
                // service is not paused.
                System.Windows.MessageBox.Show(message,
                    "Error encountered writing DSN Saved Credential File to DMS",
                    System.Windows.MessageBoxButton.OK,
                    System.Windows.MessageBoxImage.Hand);
            }

        }

        /// <summary>
        /// A failed delete is only logged at debug level, and the caller gets no indication of it.
        /// </summary>
        public void DeleteSaveCredentialOnDMS(IISEntity server, string fileName)
        {
            IDataMgmtServerJobService dms = _serverMgmtDictionary[server.SvcID];
            try
            {
                dms.Delete("DSN Saved Connection", fileName);
            }
            catch (Exception ex)
            {
                log.Debug("Delete Credential " + ex.Message);
            }
        }

        public void UploadConnectionToDMS(IISEntity server, IDMSEntity connEntity, string strLocalFileName, string baseFileName)
        {
            // The lookup is outside the try, so an unknown SvcID throws to the caller.
            IDataMgmtServerJobService dms = _serverMgmtDictionary[server.SvcID];
            // A given entity is an edited connection, whose server copy the upload replaces.
            bool replace = connEntity != null;

            // will be null for debug version of export DSN to DMS when a DSN exists on Data Management Server
            // as a result the DSN Entity will be null when calling export
            if (connEntity == null)
            {
                // A new connection entity gets a fresh GUID as its ID and the base file name as
                // its name, inside the DSN container type.
                string entityID = Guid.NewGuid().ToString();

                connEntity = Objects.DMSCommon.CreateConnectionFileEntity(_container, entityID, baseFileName, Objects.DmsConstants.DsnContainerType, null);

                // TempPath is used for deleting the actual file after download as the name is changed to support paths properly
                (connEntity as Objects.DMSConnectionEntity).TempPath = strLocalFileName;
            }
            try
            {
                // replace was fixed before connEntity was filled in, so a newly created entity is
                // uploaded with replace false.
                dms.Upload(connEntity, strLocalFileName, replace);
            }
            catch (Exception ex)
            {
                string message = "Error uploading DSN to DMS " + ex.Message;
                log.Error(message);
                System.Windows.MessageBox.Show(message, "Error encountered writing DSN File to DMS", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        // This is cleaned up after download in the DMSDataSourceViewModel
        public void CleanupDsnFile(IDMSEntity connEntity, string strLocalFileName)
        {
            string tempPath = Path.GetTempPath();
        }

        public void DownloadConnectionFromDMS(IISEntity server, IDMSEntity connEntity, string strLocalFileName)
        {
            // Only the download is guarded; an unknown SvcID throws before the try.
            IDataMgmtServerJobService dms = _serverMgmtDictionary[server.SvcID];

            try
            {
                dms.Download(connEntity, strLocalFileName);
            }
            catch (Exception ex)
            {
                string message = "Error downloading DSN from DMS " + ex.Message;
                log.Error(message);
                System.Windows.MessageBox.Show(message, "Error encountered downloading DSN File", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Compares with string.Equals, which is ordinal and case-sensitive. The reference check
        /// skips pm itself, so a server keeping its own name still counts as unique. For example,
        /// with servers "A" and "B", checking A against "A" gives true and against "B" gives false.
        /// </summary>
        public bool IsNameUnique(IISEntity pm, string Name)
        {
            foreach (IISEntity current in _serverDefSvc.Servers)
            {
                if (current.Name.Equals(Name) && !Object.ReferenceEquals(current, pm))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Replaces the server's job service with a new one built from the entity's current Server
        /// and Port, and updates SvcID to the new ID. The old service is disposed and removed
        /// before the new one is added.
        /// </summary>
        public void ResetServerPort(IISEntity server)
        {
            IDataMgmtServerJobService ds = _serverMgmtDictionary[server.SvcID];
            if (ds != null)
            {
                ds.Dispose();
                _serverMgmtDictionary.Remove(server.SvcID);
                IDataMgmtServerJobService server1 = _container.Resolve<IDataMgmtServerJobService>();
                server1.Initialize(server.Server, server.Port);
                server.SvcID = server1.ID;
                _serverMgmtDictionary.Add(server1.ID, server1);
            }
        }
        #endregion

        #region IManagementServersService Members

        public void UnloadProcesses(IISEntity server)
        {
            IDataMgmtServerJobService dms = _serverMgmtDictionary[server.SvcID];
            // Security is set only by a successful connect, so nothing is unloaded for a server
            // that was never connected.
            if (server.Security != null)
            {
                try
                {
                    dms.UnloadProcesses();
                }
                catch (Exception ex)
                {
                    log.Debug(ex.Message, ex);
                    ITimerService s = _container.Resolve<ITimerService>();
                    s.Stop();
                    _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceUnloadProcessesErrorText, server.Name, ex.Message), Resources.ManagementServersServiceUnloadProcessesErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                    s.Start();
                }
            }
        }

        /// <summary>
        /// Discards the connected job service and puts a fresh, initialized but unconnected one in
        /// its place, moving SvcID to the new ID. Returns true only when that replacement
        /// completes. It returns false when the server was never connected or when the replacement
        /// threw. Security on the entity is left unchanged.
        /// </summary>
        public bool ClearCredentials(IISEntity server)
        {
            IDataMgmtServerJobService dms = _serverMgmtDictionary[server.SvcID];
            if (server.Security != null)
            {
                try
                {
                    dms.Dispose();
                    _serverMgmtDictionary.Remove(server.SvcID);
                    IDataMgmtServerJobService newMgr = _container.Resolve<IDataMgmtServerJobService>();
                    newMgr.Initialize(server.Server, server.Port);
                    server.SvcID = newMgr.ID;
                    _serverMgmtDictionary.Add(newMgr.ID, newMgr);
                    return true;
                }
                catch (Exception ex)
                {
                    log.Debug(ex.Message, ex);
                    ITimerService s = _container.Resolve<ITimerService>();
                    s.Stop();
                    _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceClearCredentialsErrorText, server.Name, ex.Message), Resources.ManagementServersServiceClearCredentialsErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                    s.Start();
                }
            }
            return false;
        }

        /// <summary>
        /// Unsecured connect. Returns false at once if another connect is in progress. A network
        /// failure during the connect yields a message naming the connection details. A refused
        /// connection with no network error returns false with errorMessage still null. An
        /// unsupported server version marks both the service and the entity invalid.
        /// </summary>
        public bool ConnectServer(IISEntity server, out string errorMessage)
        {
            errorMessage = null;
            if (ISRefreshing)
            {
                return false;
            }
            IDataMgmtServerJobService dms = _serverMgmtDictionary[server.SvcID];
            bool response = false;
            // Set before the try so that the finally block clears it on every path, including each
            // early return.
            ISRefreshing = true;
            try
            {
                if (dms.IsInitialized)
                {
                    bool initConnectNetwork;
                    // initConnectNetwork is checked first, so a network failure wins even if
                    // response happens to be true.
                    response = dms.UnsecureConnect(out initConnectNetwork);
                    if (initConnectNetwork)
                    {
                        errorMessage = string.Format(Resources.ManagementServersServiceNetworkErrorText, server.Name, GetConnectionDetails(server));
                        return false;
                    }
                    if (response)
                    {
                        IServerVersionInfoEx serverEx = dms.GetServerVersion();
                        server.ProductVersion = serverEx.FormattedProductVersion;
                        // determine whether you have a server which is compatible with DG Studio
                        // So far only servers of version 9.2 or later
                        if (!dms.IsSupportedServerVerion(serverEx))
                        {
                            errorMessage = String.Format(Properties.Resources.DMSVersionError, serverEx.FormattedProductVersion);
                            dms.ValidServerVersion = false;
                            server.ValidServer = false;
                            return false;
                        }

                        server.Version = serverEx.FormattedVersion;
                        server.Security = Resources.UnsecuredServerText;
                        server.RequiresUserNamePassword = false;
                        dms.ValidServerVersion = true;
                        server.ValidServer = true;
                        CreateTimerService();
                        // Published only after every field above is set, so subscribers see a
                        // fully updated server entity.
                        _aggregator.GetEvent<ServerConnectedEvent>().Publish(server.Name);
                    }
                }
                else
                {
                    errorMessage = dms.InitErrorMsg;
                    return false;
                }
            }
            catch (DotNetDisCommClient.DISClientCommunicationException ex)
            {
                errorMessage = ex.Message;
                return false;
            }
            catch (Exception exb)
            {
                throw exb;
            }
            finally
            {
                ISRefreshing = false;
            }
            return response;
        }

        /// <summary>
        /// Registers a security admin service under the job service's ID. If one is already
        /// registered for that ID, Dictionary.Add throws ArgumentException, and the catch shows it
        /// as an error message instead of replacing the entry.
        /// </summary>
        private void InitSecurityAdminService(IDataMgmtServerJobService service)
        {
            try
            {
                IDmsSecurityAdminService securityAdminService = _container.Resolve<IDmsSecurityAdminService>();
                securityAdminService.Initialize(service);
                _securityAdminDictionary.Add(service.ID, securityAdminService);
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                ITimerService s = _container.Resolve<ITimerService>();
                s.Stop();
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceClearCredentialsErrorText, service.Name, ex.Message), Resources.ManagementServersServiceClearCredentialsErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                s.Start();
            }
        }

        /// <summary>
        /// Secured connect using platform credentials. Credential and connect errors are passed
        /// back through errorMessage. Exceptions from GetServerVersion or the version check are not
        /// caught here and reach the caller after the flag is cleared.
        /// </summary>
        public void ConnectToServerWithAuth(IISEntity server, out string errorMessage)
        {
            errorMessage = null;
            if (ISRefreshing)
            {
                return;
            }
            IDataMgmtServerJobService dms = _serverMgmtDictionary[server.SvcID];
            string strUserId = null;
            string strPassword = null;

            string error = null;
            try
            {
                ISRefreshing = true;
                // A connect is attempted only when a domain is set or a GARRETRA token is required.
                // Otherwise the method returns with errorMessage still null and makes no
                // connection.
                if ((server.Domain != null) || server.RequiresGARRETRAToken)
                {
                    // The user ID and password come from PlatformIdentity, either through the
                    // token path or through the given domain. A non-empty error skips the connect.
                    PlatformIdentity.GetCredentials(server.RequiresGARRETRAToken, server.Domain, out strUserId, out strPassword, out error);
                    if (string.IsNullOrEmpty(error))
                    {
                        dms.Connect(server.RequiresGARRETRAToken, server.Domain, strUserId, strPassword, out error);
                        if (string.IsNullOrEmpty(error))
                        {
                            IServerVersionInfoEx serverEx = dms.GetServerVersion();
                            server.ProductVersion = serverEx.FormattedProductVersion;
                            // determine whether you have a server which is compatible with DG Studio
                            // So far only servers of version 9.2 or later
                            if (!dms.IsSupportedServerVerion(serverEx))
                            {
                                errorMessage = String.Format(Properties.Resources.DMSVersionError, serverEx.FormattedProductVersion);
                                dms.ValidServerVersion = false;
                                server.ValidServer = false;
                                return;
                            }

                            server.Version = serverEx.FormattedVersion;
                            server.Security = Resources.SecuredServerText;
                            // A secured connection is marked as needing user name and password;
                            // ReConnectServer sets this to false instead.
                            server.RequiresUserNamePassword = true;
                            dms.ValidServerVersion = true;
                            server.ValidServer = true;
                            // Runs before the connected event is published, so the security admin
                            // service already exists when subscribers react.
                            InitSecurityAdminService(dms);
                            CreateTimerService();
                            _aggregator.GetEvent<ServerConnectedEvent>().Publish(server.Name);
                        }
                        else
                        {
                            errorMessage = error;
                        }
                    }
                    else
                    {
                        errorMessage = error;
                    }
                }
            }
            finally
            {
                ISRefreshing = false;
            }
        }

        /// <summary>
        /// Interactive reconnect. The authentication dialog talks to the job service directly. If
        /// the user cancels, the server is marked invalid. An unsupported version also marks it
        /// invalid and returns without any message. The timer is restarted and the flag cleared in
        /// the finally block on every path.
        /// </summary>
        public void ReConnectServer(IISEntity server, bool displayMessage)
        {
            if (ISRefreshing)
            {
                return;
            }
            IDataMgmtServerJobService dms = _serverMgmtDictionary[server.SvcID];

            IAuthenticationDialogPresenter dialog = _container.Resolve<IAuthenticationDialogPresenter>();
            dialog.AuthenticationService = dms;
            ITimerService s = _container.Resolve<ITimerService>();
            // Stopped before the dialog opens and restarted only in the finally block, so it stays
            // paused through the dialog and the version checks.
            s.Stop();
            ISRefreshing = true;
            try
            {
                if (dialog.Show())
                {
                    IServerVersionInfoEx serverEx = dms.GetServerVersion();
                    server.ProductVersion = serverEx.FormattedProductVersion;
                    // determine whether you have a server which is compatible with DG Studio
                    // So far only servers of version 9.2 or later
                    if (!dms.IsSupportedServerVerion(serverEx))
                    {
                        dms.ValidServerVersion = false;
                        server.ValidServer = false;
                        // Unlike the other connect methods, this path reports no version error to
                        // the user.
                        return;
                    }
                    server.Version = serverEx.FormattedVersion;
                    server.Security = Resources.SecuredServerText;
                    server.RequiresUserNamePassword = false;
                    dms.ValidServerVersion = true;
                    server.ValidServer = true;
                    InitSecurityAdminService(dms);
                    CreateTimerService();
                    _aggregator.GetEvent<ServerConnectedEvent>().Publish(server.Name);
                }
                else
                {
                    server.ValidServer = false;
                    return;
                }
            }
            finally
            {
                s.Start();
                ISRefreshing = false;
            }
        }

        /// <summary>
        /// Acts only when called off the UI thread: Dispatcher.Invoke runs ReConnectServer
        /// synchronously on the dispatcher with displayMessage true. A call already on the UI
        /// thread does nothing.
        /// </summary>
        public void ConnectPrompt(IISEntity server)
        {
            if (System.Windows.Application.Current.Dispatcher != null)
            {
                if (!System.Windows.Application.Current.Dispatcher.CheckAccess())
                {
                    PromptForConnect prompt = new PromptForConnect(ReConnectServer);
                    System.Windows.Application.Current.Dispatcher.Invoke(prompt, System.Windows.Threading.DispatcherPriority.Normal, server, true);
                }
            }
            return;
        }


        public bool UnloadDataService(IDMSEntity entity, IList<IDMSDataServiceInfo> services)
        {
            try
            {
                // False when the server reports any failed unload; any exception also gives false
                // after a message.
                if (_serverMgmtDictionary[entity.SvcID].UnloadDataService(services).SomeFailed)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                ITimerService s = _container.Resolve<ITimerService>();
                s.Stop();
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceUnloadServicesErrorText, entity.Name, ex.Message), Resources.ManagementServersServiceUnloadServicesErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                s.Start();
                return false;
            }
        }

        public bool UnloadDataServiceKill(IDMSEntity entity, IList<IDMSDataServiceInfo> services)
        {
            try
            {
                // Same as UnloadDataService, but uses the kill variant on the server.
                if (_serverMgmtDictionary[entity.SvcID].UnloadDataServiceKill(services).SomeFailed)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                ITimerService s = _container.Resolve<ITimerService>();
                s.Stop();
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceUnloadServicesErrorText, entity.Name, ex.Message), Resources.ManagementServersServiceUnloadServicesErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                s.Start();
                return false;
            }
        }

        /// <summary>
        /// Gets the security admin service for the server that the entity is from.
        /// </summary>
        /// <param name="entity">Source entity.</param>
        /// <returns>The security admin service instance.</returns>
        public IDmsSecurityAdminService GetSecurityAdminService(IDMSEntity entity)
        {
            IDmsSecurityAdminService securityService;
            // Returns null when no security admin service was registered, which is the case until
            // a secured connect or reconnect succeeds for that service ID.
            _securityAdminDictionary.TryGetValue(entity.SvcID, out securityService);
            return securityService;
        }

        public string GetConnectionDetails(IISEntity server)
        {
            // Throws KeyNotFoundException for an unknown SvcID; ConnectServer calls this on its
            // network-error path.
            return _serverMgmtDictionary[server.SvcID].ConnectionDetails();
        }

        public bool SetOnceHistoryFromDMSServer(IDMSEntity entity, bool onceFromDMSServer)
        {
            IDataMgmtServerJobService dms = _serverMgmtDictionary[entity.SvcID];
            // Returns the value read back from the service after setting it, not the argument.
            dms.GetJobHistoryOnceFromDMServer = onceFromDMSServer;
            return dms.GetJobHistoryOnceFromDMServer;
        }
        public void SetOnceHistoryFromDMSServer(bool onceFromDMSServer)
        {
            // ToList takes a snapshot of the services before the loop runs.
            foreach (IDataMgmtServerJobService dms in _serverMgmtDictionary.Values.ToList())
            {
                dms.GetJobHistoryOnceFromDMServer = onceFromDMSServer;
            }
        }

        public bool SetOnceFromDMSServer(IISEntity server, bool onceFromDMSServer)
        {
            IDataMgmtServerJobService dms = _serverMgmtDictionary[server.SvcID];
            // Same read-back pattern as SetOnceHistoryFromDMSServer, but for the job list flag.
            dms.GetJobListOnceFromDMServer = onceFromDMSServer;
            return dms.GetJobListOnceFromDMServer;
        }
        public void SetOnceFromDMSServer(bool onceFromDMSServer)
        {
            foreach (IDataMgmtServerJobService dms in _serverMgmtDictionary.Values.ToList())
            {
                dms.GetJobListOnceFromDMServer = onceFromDMSServer;
            }
        }

        public IEnumerable<IDMSDataServiceInfo> GetLoadedServices(IDMSEntity entity, bool newList)
        {
            try
            {
                // On failure a message is shown and an empty list is returned, never null.
                return _serverMgmtDictionary[entity.SvcID].GetLoadedDataServices(entity, newList);
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                ITimerService s = _container.Resolve<ITimerService>();
                s.Stop();
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceGetLoadedServicesErrorText, entity.Name, ex.Message), Resources.ManagementServersServiceGetLoadedServicesErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                s.Start();
            }
            return new List<IDMSDataServiceInfo>();
        }
        /// <summary>
        /// Retrieves the RunHistory entry for the specified object. 
        /// </summary>
        /// <param name="history">The historical state of the item in question.</param>
        /// <returns>The updated IDMSRunHistory object.</returns>
        public IDMSRunHistory RefreshRunHistory(IDMSRunHistory history)
        {
            // An unknown or null-mapped SvcID leaves the history untouched. Otherwise it is
            // refreshed in place, so the same object is returned either way.
            if (_serverMgmtDictionary.ContainsKey(history.SvcID))
            {
                IDataMgmtServerJobService server = _serverMgmtDictionary[history.SvcID];
                if (server != null)
                {
                    server.RefreshRunHistory(history);
                }
            }
            return history;
        }

        /// <summary>
        /// Stops one run under a wait cursor. If the server reports errors, the user chooses what
        /// to do, and only the first error's message is shown. Terminate forces the stop, ignores
        /// terminate errors and publishes RunStoppedEvent. StopRun tries again. Any other choice
        /// does nothing. With no errors, RunStoppedEvent is published at once.
        /// </summary>
        public void StopJob(IDMSRunHistory history)
        {
            IList<IDMSRunHistory> runHistoryList = new List<IDMSRunHistory>() { history };
            try
            {
                IList<IDmsItemErrorInfo<IDMSRunHistory>> errorInfoColl;
                using (new WaitCursor())
                {
                    StopJobs(runHistoryList, out errorInfoColl);
                }

                if (errorInfoColl.Count > 0)
                {
                    IStopRunPresenter presenter = _container.Resolve<IStopRunPresenter>();

                    presenter.Title = string.Format(Resources.StopRunViewTitle, history.Name);
                    presenter.Message = string.Format(Resources.StopRunViewLabel, errorInfoColl[0].Error.Message);
                    ITimerService s = _container.Resolve<ITimerService>();
                    s.Stop();
                    presenter.Show();
                    s.Start();
                    StopRunAction im = presenter.StopRunChoice;
                    if (im == StopRunAction.Terminate)
                    {
                        IEnumerable<IDmsItemErrorInfo<IDMSRunHistory>> errorInfo;
                        TerminateJobs(runHistoryList, out errorInfo);
                        _aggregator.GetEvent<RunStoppedEvent>().Publish(history);
                    }
                    else if (im == StopRunAction.StopRun)
                    {
                        // Recursive retry: each attempt that fails again prompts again, until the
                        // stop succeeds or the user picks another option.
                        StopJob(history);
                    }
                }
                else
                {
                    _aggregator.GetEvent<RunStoppedEvent>().Publish(history);
                }
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                // This catch shows its message without pausing the timer service.
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceStopJobsErrorText, history.Name, ex.Message), string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceStopJobsErrorTitle, history.Name), MessageBoxButton.OK, MessageBoxImage.Hand);

            }
        }

        public IList<IDMSRunHistory> GetRunHistory(IDMSEntity entity, string jobPath)
        {
            try
            {
                // On failure a message is shown and an empty list is returned, never null.
                return _serverMgmtDictionary[entity.SvcID].GetRunHistory(entity, jobPath);
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                ITimerService s = _container.Resolve<ITimerService>();
                s.Stop();
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceGetRunHistoryErrorText, entity.Name, ex.Message), Resources.ManagementServersServiceGetRunHistoryErrorTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                s.Start();
            }
            return new List<IDMSRunHistory>();
        }

        public bool CopyWSDLTo(IDMSEntity entity)
        {
            // The last chosen location is kept in user settings. When it is null, the dialog
            // starts in the user's Personal folder.
            string location = Settings.Default.CopyWSDLToFileLocation;
            bool status = false;
            ITimerService timer = _container.Resolve<ITimerService>();
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.RestoreDirectory = true;
                dialog.CheckFileExists = true;
                dialog.Filter = Resources.CopyWSDLToFileFormat;
                // The later assignment wins, so the dialog does not require the file to exist.
                dialog.CheckFileExists = false;

                if (location != null)
                {
                    dialog.InitialDirectory = location;
                }
                else
                {
                    dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                // Suggests the entity name with a .WSDL extension; for example, an entity named
                // Orders suggests Orders.WSDL.
                dialog.FileName = entity.Name + ".WSDL";
                timer.Stop();
                if (dialog.ShowDialog().Value)
                {
                    // location now holds the full chosen file name, which the finally block stores
                    // as the next starting location.
                    location = dialog.FileName;
                    _serverMgmtDictionary[entity.SvcID].DownloadWsdl(entity, location);
                    status = true;
                }
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                timer.Stop();
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.CopyWSDLToErrorMessageText, entity.Name, ex.Message), string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.CopyWSDLToErrorTitle), MessageBoxButton.OK, MessageBoxImage.Hand);
                timer.Start();
                status = false;
            }
            finally
            {
                // Runs even when the dialog is cancelled; in that case the unchanged location is
                // written back and saved.
                if (location != null)
                {
                    Settings.Default.CopyWSDLToFileLocation = location;
                    Settings.Default.Save();
                }
                timer.Start();
            }
            return status;
        }
        public bool CreateWSDL(IDMSEntity entity)
        {
            try
            {
                IGenerateWsdlRsp resp = null;
                // The wait cursor covers only the server call, not the message boxes that follow.
                using (new WaitCursor())
                {
                    resp = _serverMgmtDictionary[entity.SvcID].GenerateWsdl(entity);
                }
                // Only the first entry of ErrList is logged and shown.
                if (!resp.AllSucceeded)
                {
                    log.Debug(resp.ErrList[0]);
                    ITimerService s = _container.Resolve<ITimerService>();
                    s.Stop();
                    _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceCreateWSDLFailedText, entity.Name, resp.ErrList[0]), Resources.ManagementServersServiceCreateWSDLFailedTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                    s.Start();
                    return false;
                }

                ITimerService s1 = _container.Resolve<ITimerService>();
                s1.Stop();
                _msgSvc.Show(string.Format(Resources.ManagementServersServiceCreateWSDLSuccessText, entity.Name), Resources.ManagementServersServiceCreateWSDLSuccessTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                s1.Start();
                return true;
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                ITimerService s = _container.Resolve<ITimerService>();
                s.Stop();
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceCreateWSDLFailedText, entity.Name, ex.Message), string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceCreateWSDLFailedTitle), MessageBoxButton.OK, MessageBoxImage.Hand);
                s.Start();
                return false;
            }
        }

        /// <summary>
        /// Delete the history entries for the specified objects. 
        /// </summary>
        /// <param name="histories">The items to delete.</param>
        /// <returns>True if all histories passed in were removed from the server job history.</returns>
        public bool DeleteRunHistory(IEnumerable<IDMSRunHistory> histories)
        {
            // An empty input counts as success without contacting any server.
            if (histories.Count() == 0)
            {
                return true;
            }
            try
            {
                if (_serverMgmtDictionary[histories.ElementAt(0).SvcID].DeleteJobData(histories) != histories.Count())
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                ITimerService s = _container.Resolve<ITimerService>();
                s.Stop();
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceDeleteRunHistoriesErrorText, ex.Message), string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceDeleteRunHistoriesErrorTitle), MessageBoxButton.OK, MessageBoxImage.Hand);
                s.Start();
            }
            return false;
        }

        /// <summary>
        /// Deletes the entity from the server.
        /// </summary>
        /// <param name="entity">Target entity.</param>
        /// <returns>True if successful.</returns>
        public bool DeleteEntity(IDMSEntity entity)
        {
            // True when the delete call returns without throwing. The error message here is shown
            // without pausing the timer service.
            try
            {
                _serverMgmtDictionary[entity.SvcID].Delete(entity);
                return true;
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceDeleteEntityErrorText, entity.Name, ex.Message), string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceDeleteEntityErrorTitle, entity.Name), MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
        }

        public bool RefreshEntity(IDMSEntity entity)
        {
            // Always reports false; nothing is refreshed.
            return false;
        }
        #endregion

        /// <summary>
        /// The identity seen on the last identity check, kept to notice when a different user is
        /// logged in.
        /// </summary>
        private AuthIdentity CurrentIdentity
        {
            get;
            set;
        }

        /// <summary>
        /// This function is called when the object is called for the first time.  It is a lazy loading method
        /// to load the server data only when the tree is built.
        /// </summary>
        /// <returns>A List<IISEntity> containing each server definition loaded.</returns>
        public IList<IISEntity> GetServers()
        {
            // The || short-circuits, so the identity check runs only after a successful load. The
            // definitions list is returned even when loading failed.
            if (!_loaded || forceLoadForIdentity())
            {
                _loaded = InitServers();
            }
            return _serverDefSvc.Servers;
        }

        /// <summary>
        /// Decides whether a user change requires a reload. If an identity is found, a reload is
        /// needed when none was held before or the user ID differs; for example, a change from u1
        /// to u2 returns true and the next call with u2 returns false. With no identity and no
        /// error, it reloads only if one was held before, and CurrentIdentity is left unchanged, so
        /// later calls in that state keep returning true. An error always forces a reload.
        /// </summary>
        private bool forceLoadForIdentity()
        {
            AuthIdentity id = null;
            string errMsg = null;
            bool bReload = PlatformIdentity.GetIdentity(ref id, ref errMsg);
            if (bReload)
            {
                bReload = CurrentIdentity == null || id.UserId != CurrentIdentity.UserId;
                CurrentIdentity = id;
            }
            else if (String.IsNullOrEmpty(errMsg))
            {
                bReload = CurrentIdentity != null;
                log.Debug("no identity loaded");
            }
            else
            {
                bReload = true;
                log.Error("PlatformIdentity.GetIdentity failed: " + errMsg);
            }
            return bReload;
        }

        // ManagementServers.JobStart
        public bool RunArchJob(IDMSEntity jobEntity)
        {
            // Only the variable names are taken; every value starts as null for the user to fill
            // in.
            ObservableCollection<IDmsVariableNameValuePair> variables = GetStartingVariables(jobEntity);

            IRunJobVariablesDialogPresenter presenter = _container.Resolve<IRunJobVariablesDialogPresenter>();
            presenter.Title = string.Format(Resources.CommandsRunTitle, jobEntity.Name);
            presenter.Width = 400;
            presenter.Height = 350;
            presenter.Variables = variables;
            ITimerService s = _container.Resolve<ITimerService>();
            s.Stop();
            bool status = presenter.Show();
            s.Start();
            // The job runs only when the dialog is confirmed, using the dialog's possibly edited
            // variables and its save-statistics choice. Exceptions from the run reach the caller.
            if (status)
            {
                _serverMgmtDictionary[jobEntity.SvcID].RunArchJob(jobEntity, presenter.IsSaveJobStats, presenter.Variables);
                _aggregator.GetEvent<RunStartedEvent>().Publish(jobEntity);
            }
            return status;
        }

        // ManagementServers.RunProfileJob
        public void RunProfileJob(IDMSEntity jobEntity, bool bAppend, string strReportName, string strDescription, bool bGenerateStats, IEnumerable<IDmsVariableNameValuePair> lstValues)
        {
            // Direct pass-through to the owning server's job service, with no error handling.
            _serverMgmtDictionary[jobEntity.SvcID].RunProfileJob(jobEntity, bAppend, strReportName, strDescription, bGenerateStats, lstValues);
        }

        public IRunRtDataServiceResult RunRtDataService(IDMSEntity jobEntity, IEnumerable<IDmsVariableNameValuePair> lstVarValues, IDmsRtDataTable inData)
        {
            // Direct pass-through; exceptions reach the caller.
            return _serverMgmtDictionary[jobEntity.SvcID].RunRtDataService(jobEntity, lstVarValues, inData);
        }

        public IEnumerable<IDmsVariableNameValuePair> RunRtProcessService(IDMSEntity jobEntity, IEnumerable<IDmsVariableNameValuePair> lstVarValues)
        {
            // Direct pass-through; exceptions reach the caller.
            return _serverMgmtDictionary[jobEntity.SvcID].RunRtProcessService(jobEntity, lstVarValues);        
        }

        /// <summary>
        /// Histories may come from different servers: each one is sent on its own to the service
        /// named by its SvcID, and every server error is collected into one list.
        /// </summary>
        public void StopJobs(IEnumerable<IDMSRunHistory> histories, out IList<IDmsItemErrorInfo<IDMSRunHistory>> errorInfoColl)
        {
            IList<IDmsItemErrorInfo<IDMSRunHistory>> groupErrors = new List<IDmsItemErrorInfo<IDMSRunHistory>>();
            IEnumerable<IDmsItemErrorInfo<IDMSRunHistory>> serverErrors = new List<IDmsItemErrorInfo<IDMSRunHistory>>();
            foreach (var history in histories)
            {
                IList<IDMSRunHistory> runHistoryList = new List<IDMSRunHistory>();
                runHistoryList.Add(history);
                _serverMgmtDictionary[history.SvcID].StopJobs(runHistoryList, out serverErrors);
                foreach (var serverError in serverErrors)
                {
                    groupErrors.Add(serverError);
                }
            }
            errorInfoColl = groupErrors;
        }

        /// <summary>
        /// Same per-history routing and error merging as StopJobs, but forces the runs to end.
        /// </summary>
        public void TerminateJobs(IEnumerable<IDMSRunHistory> histories, out IEnumerable<IDmsItemErrorInfo<IDMSRunHistory>> errorInfoColl)
        {
            IList<IDmsItemErrorInfo<IDMSRunHistory>> groupErrors = new List<IDmsItemErrorInfo<IDMSRunHistory>>();
            IEnumerable<IDmsItemErrorInfo<IDMSRunHistory>> serverErrors = new List<IDmsItemErrorInfo<IDMSRunHistory>>();
            foreach (var history in histories)
            {
                IList<IDMSRunHistory> runHistoryList = new List<IDMSRunHistory>();
                runHistoryList.Add(history);
                _serverMgmtDictionary[history.SvcID].TerminateJobs(runHistoryList, out serverErrors);
                foreach (var serverError in serverErrors)
                {
                    groupErrors.Add(serverError);
                }
            }
            errorInfoColl = groupErrors;
        }

        public ObservableCollection<IDmsVariableNameValuePair> GetStartingVariables(IDMSEntity jobEntity)
        {
            IEnumerable<string> names;
            IEnumerable<string> values;
            // The default values returned in values are not used.
            _serverMgmtDictionary[jobEntity.SvcID].GetVariableNames(jobEntity, out names, out values);

            ObservableCollection<IDmsVariableNameValuePair> variables = new ObservableCollection<IDmsVariableNameValuePair>();
            foreach (string nameVar in names)
            {
                variables.Add(new Objects.DmsVariableNameStringValuePair(nameVar, null, false));
            }

            return variables;
        }

        // ManagementServers.GetRTDataColVarDefs
        public IList<object> GetStartingData(IDMSEntity entity)
        {
            IList<IDmsFieldDefinition> systemCols, dataCols;
            IList<string> inputs, outputs;
            _serverMgmtDictionary[entity.SvcID].GetRTDataColVarDefs(entity, out systemCols, out dataCols, out inputs, out outputs);

            IDmsRtDataTable dataTable = Objects.DmsRtDataTable.CreateEmptyDataTable();
            dataTable.FieldDefinitions = systemCols;

            IList<IDmsVariableNameValuePair> variables = new List<IDmsVariableNameValuePair>();
            foreach (string nameVar in inputs)
            {
                variables.Add(new Objects.DmsVariableNameStringValuePair(nameVar, null, false));
            }

            return new List<object>() { dataTable, variables };
        }

        // ManagementServers.GetChildren
        /// <summary>
        /// Retrieves the children of the specified entity. 
        /// </summary>
        /// <param name="parent">The entity of the parent node for the query.</param>
        /// <returns>The child entities, or null if none could be retrieved.</returns>
        public IList<IDMSEntity> GetChildren(IDMSEntity parent)
        {
            IDataMgmtServerJobService dms = _serverMgmtDictionary[parent.SvcID];
            try
            {
                // Before a successful connect marks the version valid, nothing is queried.
                if (dms.ValidServerVersion)
                {
                    if (parent.Type == "DMSServer")
                    {
                        return dms.GetRequiredFolders();
                    }
                    else if (parent.Type == "DMSRequiredFolder" ||
                        parent.Type == "DMSFolder" ||
                        parent.Type == "DMSRequiredDataServiceFolder" ||
                        parent.Type == "DMSDataServiceFolder" ||
                        parent.Type == "DMSRequiredProcessServiceFolder" ||
                        parent.Type == "DMSProcessServiceFolder")
                    {
                        return dms.GetJobInfoEntityListContainer(parent).Entities;
                    }
                }
            }
            catch (Exception ex)
            {
                log.Debug(ex.Message, ex);
                ITimerService s = _container.Resolve<ITimerService>();
                s.Stop();
                _msgSvc.Show(string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceGetListInformationErrorText, parent.Name, ex.Message), string.Format(FendeVel.Unity.IntegrationServers.Properties.Resources.ManagementServersServiceGetListInformationErrorTitle), MessageBoxButton.OK, MessageBoxImage.Hand);
                s.Start();
            }
            // Reached only when no list was returned. An invalid server version, or a failed fetch
            // for one of the listed required folder and container pairs, throws
            // InvalidOperationException("ResetChildren") instead of returning null.
            if (!dms.ValidServerVersion ||
                ((parent.Type == "DMSRequiredFolder") && (parent.ContainerType == Objects.DmsConstants.ProfileContainerType)) ||
                ((parent.Type == "DMSRequiredFolder") && (parent.ContainerType == Objects.DmsConstants.BatchContainerType)) ||
                ((parent.Type == "DMSRequiredDataServiceFolder") && (parent.ContainerType == Objects.DmsConstants.RealTimeDataContainerType)) ||
                ((parent.Type == "DMSRequiredProcessServiceFolder") && (parent.ContainerType == Objects.DmsConstants.RealTimeProcessContainerType)))
            {
                throw new InvalidOperationException("ResetChildren");
            }
            return null;
        }

        // ManagementServers.AllowsChildren
        public bool AllowsChildren(IDMSEntity entity)
        {
            if (entity.Type == "DMSRequiredFolder" ||
                entity.Type == "DMSFolder" ||
                entity.Type == "DMSServer" ||
                entity.Type == "DMSRequiredDataServiceFolder" ||
                entity.Type == "DMSDataServiceFolder" ||
                entity.Type == "DMSRequiredProcessServiceFolder" ||
                entity.Type == "DMSProcessServiceFolder")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Goes through GetServers, so the search can trigger a reload when the identity has
        /// changed. Returns null if no server carries that SvcID.
        /// </summary>
        private IISEntity FindServer(string serviceID)
        {
            foreach (IISEntity server in GetServers())
            {
                if (server.SvcID == serviceID)
                {
                    return server;
                }
            }
            return null;
        }

        public IDMSEntity GetParent(IDMSEntity item)
        {
            if (item == null)
            {
                return null;
            }
            if (item.Type == "DMSServer")
            {
                return null;
            }
            // Required top-level folders belong directly to their server definition, so the server
            // is found locally instead of asking the job service.
            if (item.Type == "DMSRequiredDataServiceFolder"
                || item.Type == "DMSRequiredProcessServiceFolder"
                || item.Type == "DMSRequiredFolder")
            {
                return FindServer(item.SvcID);
            }
            IDMSEntity parent = null;
            // Every other entity asks its server for its parent; parent stays null if the service
            // sets nothing.
            _serverMgmtDictionary[item.SvcID].GetParentEntity(item, out parent);
            return parent;
        }
        #region IDisposable Members

        /// <summary>
        /// Disposes every job service and every security admin service, taking a ToList snapshot
        /// first, then removes the user-change subscription. The dictionaries themselves are not
        /// cleared.
        /// </summary>
        public void Dispose()
        {
            foreach (var value in _serverMgmtDictionary.Values.ToList())
            {
                value.Dispose();
            }
            foreach (var value in _securityAdminDictionary.Values.ToList())
            {
                value.Dispose();
            }
            _aggregator.GetEvent<OMRUserChangedEvent>().Unsubscribe(Refresh);
        }

        #endregion
    }
}

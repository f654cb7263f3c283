/*
 * Exposes one object through which a client drives a data management server: it connects, browses
 * jobs, moves job files, runs jobs and services, reads logs and run history, and manages accounts,
 * permissions and ACLs. Callers must call an Initialize overload, then a Connect overload, before
 * the other members. Most operations check initialization, take m_lock and refresh platform
 * credentials through resetCredentialsIf when RequiresGARRETRAToken is set. Each then calls
 * m_JobClient and raises a matching event. Job folders come from per-container GetJobListCommand
 * caches, rebuilt when marked stale; run histories are cached in m_runHistories and reloaded per
 * JobHistoryUpdateActionType. Real-time data and process services run on a separate client that
 * copies the job client's connection settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;

using Microsoft.Practices.Unity;
using Microsoft.Practices.Composite.Events;

using FendeVel.Framework.Logging;

using FendeVel.Unity.Common.DevTools;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.Common.Services;
using FendeVel.Unity.IntegrationServers.Events;
using FendeVel.Unity.IntegrationServers.Objects;
using FendeVel.Unity.DotNetDisCommClient;
using FendeVel.Unity.Common.Miscellaneous;

using Props = FendeVel.Unity.IntegrationServers.Properties;

namespace FendeVel.Unity.IntegrationServers.Services
{
    /// <summary>
    /// DataMgmtServerService service of an DataMgmtServerService server.
    /// </summary>
    public class DataMgmtServerService : IDataMgmtServerJobService
    {
        /// <summary>
        /// The logger is named after the namespace of this class, taken by reflection from the
        /// declaring type of the static initializer, not after the class name itself.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Namespace);
#region event handling for client interaction
        /// <summary>
        /// See <see cref="IDataMgmtServerJobService"/> for a description.
        /// </summary>
        public event EventHandler<DMSEntityEventArgs> EntityDeleted;

        /// <summary>
        /// See <see cref="IDataMgmtServerJobService"/> for a description.
        /// </summary>
        public event EventHandler<DMSEntityEventArgs> EntityDownloaded;

        /// <summary>
        /// See <see cref="IDataMgmtServerJobService"/> for a description.
        /// </summary>
        public event EventHandler<DMSEntityEventArgs> WsdlDownloaded;

        /// <summary>
        /// See <see cref="IDataMgmtServerJobService"/> for a description.
        /// </summary>
        public event EventHandler<DMSGenerateWsdlEventArgs> WsdlsGenerated;

        /// <summary>
        /// See <see cref="IDataMgmtServerJobService"/> for a description.
        /// </summary>
        public event EventHandler<DMSEntityEventArgs> EntityUploaded;

        /// <summary>
        /// See <see cref="IDataMgmtServerJobService"/> for a description.
        /// </summary>
        public event EventHandler<DMSRunHistoryEventArgs> JobDataDeleted;

        /// <summary>
        /// See <see cref="IDataMgmtServerJobService"/> for a description.
        /// </summary>
        public event EventHandler<EventArgs> JobStopped;

        /// <summary>
        /// See <see cref="IDataMgmtServerJobService"/> for a description.
        /// </summary>
        public event EventHandler<EventArgs> JobTerminated;

        /// <summary>
        /// See <see cref="IDataMgmtServerJobService"/> for a description.
        /// </summary>
        public event EventHandler<EventArgs> DataServiceUnloaded;

        /// <summary>
        /// See <see cref="IDataMgmtServerJobService"/> for a description.
        /// </summary>
        public event EventHandler<EventArgs> DataServiceTerminated;

        /// <summary>
        /// See <see cref="IDataMgmtServerJobService"/> for a description.
        /// </summary>
        public event EventHandler<EventArgs> ServiceUninitialized;

        /// <summary>
        /// Event fired when credentials have been set on connection object.
        /// </summary>
        public event EventHandler<DMSCredentialsEventArgs> CredentialsSet;

        /// <summary>
        /// See <see cref="IDataMgmtServerJobService"/> for a description.
        /// </summary>
        public event EventHandler<DMSEntityEventArgs> JobEntityRun;

        /// <summary>
        /// See <see cref="IDataMgmtServerJobService"/> for a description.
        /// </summary>
        public event EventHandler<DMSEntityEventArgs> ServiceEntityRun;


        /// <summary>
        /// Fires RunHistory event.
        /// </summary>
        /// <param name="eh"><see cref="EventHandler&lt;DMSRunHistoryEventArgs&gt;"/> delegate-to-be.</param>
        /// <param name="history">Run history to be made known</param>
        protected virtual void OnRunHistoryEvent(EventHandler<DMSRunHistoryEventArgs> eh, IDMSRunHistory history)
        {
            // Wraps the history in event args and hands them to OnEvent, so the null-subscriber
            // check lives in one place and a subclass can intercept every history event by
            // overriding either method.
            OnEvent(eh, new DMSRunHistoryEventArgs(history));
        }

        /// <summary>
        /// Fires Entity event.
        /// </summary>
        /// <param name="eh"><see cref="EventHandler&lt;DMSEntityEventArgs&gt;"/> delegate-to-be.</param>
        /// <param name="entity">Entity to be made known</param>
        protected virtual void OnEntityEvent(EventHandler<DMSEntityEventArgs> eh, IDMSEntity entity)
        {
            // Used for every entity-based event in this class (delete, download, WSDL download,
            // upload, job run, service run); the entity passed in is the one placed in the event
            // args.
            OnEvent(eh, new DMSEntityEventArgs(entity));
        }

        /// <summary>
        /// Fires GenerateWsdl event.
        /// </summary>
        /// <param name="eh"><see cref="EventHandler&lt;DMSGenerateWsdlEventArgs&gt;"/> delegate-to-be.</param>
        /// <param name="rsp">Response to be made known</param>
        protected virtual void OnGenerateWsdlEvent(EventHandler<DMSGenerateWsdlEventArgs> eh, IGenerateWsdlRsp rsp)
        {
            // Raised by GenerateWsdl after the server call has returned, carrying the success flag
            // and the success and error lists of the response.
            OnEvent(eh, new DMSGenerateWsdlEventArgs(rsp));
        }

        /// <summary>
        /// Fires an event.
        /// </summary>
        /// <param name="eh"><see cref="EventHandler&lt;TEventArgs&gt;"/> delegate-to-be.</param>
        /// <param name="e">Event arguments to be made known</param>
        protected virtual void OnEvent<TEventArgs>(EventHandler<TEventArgs> eh, TEventArgs e) where TEventArgs : EventArgs
        {
            // The delegate is read into the parameter when the caller passes the event, so a
            // handler removed on another thread after that point cannot turn this into a null
            // call; with no subscribers nothing happens.
            if (eh != null)
                eh(this, e);
        }

        #endregion //event handling for client interaction

        /// <summary>
        /// Created together with the service and set to null only by DisposeImp; InitErrorMsg and
        /// InitErrorDetail test it for null, while the other members use it directly.
        /// </summary>
        private IDisJobCommClient m_JobClient=new DisJobCommClient();
        /// <summary>
        /// The list handed out by the public GetRunHistory; it is reconciled in place on every such
        /// call, and Dispose disposes each history it holds.
        /// </summary>
        private List<IDMSRunHistory> _history;
        /// <summary>
        /// Created by ConnectImp through CreateDMAuthServerService and null for unsecured
        /// connections; GetLoadedDataServices uses it to turn owner ids into user names, and
        /// DisposeImp disposes it.
        /// </summary>
        private IAuthenticationServerService m_AuthServer;
        /// <summary>
        /// Null until ConnectImp has run once; IsWsdlSupported guards against null, whereas
        /// RunRtProcessService and RunRtDataService read IsSecured from it directly and so need a
        /// prior connect.
        /// </summary>
        private DISServerVersionInfoAdapter m_DISServerVersionInfo=null;

        /// <summary>
        /// Guards the job client and the caches. A C# lock is re-entrant on one thread, so locked
        /// public members that call other locked members, as GetParentEntity or
        /// GetLoadedDataServices do, do not deadlock.
        /// </summary>
        private object m_lock = new object();
        private IUnityContainer _container;
        private IEventAggregator _aggregator;
        /// <summary>
        /// A fresh value per instance, stamped as SvcID on every entity and run history this
        /// service creates so they can be traced back to it.
        /// </summary>
        private string m_strId = Guid.NewGuid().ToString();
        /// <summary>
        /// Returned by ConnectionDetails; each connect attempt overwrites it with the success text,
        /// the unsupported-version text or the error detail of the failure.
        /// </summary>
        private string m_strConectionDetails = "None";
        /// <summary>
        /// Keyed by container type; InitializeGetJobListCommands fills it with one command for each
        /// of the four container types, and UpdateJobList, GetParentEntity and
        /// GetJobInfoEntityChildren look commands up by entity.ContainerType.
        /// </summary>
        private Dictionary<string, GetJobListCommand> m_collGetJobListCommands = new Dictionary<string, GetJobListCommand>();
        /// <summary>
        /// Null means no history has been loaded; GetAllRunHistory fills it and the
        /// GetJobHistoryOnceFromDMServer setter resets it to null to force a reload.
        /// </summary>
        private List<IDMSRunHistory> m_runHistories = null;
        /// <summary>
        /// Passed to each real-time client created by RunRtProcessService and RunRtDataService;
        /// InitializeImp replaces it when a value is supplied, and SetRtTimeout replaces it on
        /// option changes.
        /// </summary>
        private int m_iRtTimeout = DISDotNetCommClient.DefaultRtTimeout;
        /// <summary>
        /// Last GetLoadedObjs response, reused by GetLoadedDataServices when the caller does not
        /// ask for a refresh and a response already exists.
        /// </summary>
        private DISGetLoadedObjsRsp m_LoadedObjectCache;
        /// <summary>
        /// Built once in the constructor and keyed by container type; its entities act as the roots
        /// of each container's job tree.
        /// </summary>
        private Dictionary<string, IDMSEntity> m_dictCreateRequiredFolders;



        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="container">The <seealso cref="IUnityContainer"/>.</param>
        /// <param name="aggregator">The <seealso cref="IEventAggregator"/>.</param>
        public DataMgmtServerService(IUnityContainer container, IEventAggregator aggregator)
        {
            // Allocated before anything else so Dispose and the public GetRunHistory never meet a
            // null list.
            _history = new List<IDMSRunHistory>();

            _container = container;
            _aggregator = aggregator;

            // Assigning false sets both update actions to ALWAYS. The job list setter also calls
            // SetJobListsToStale, which at this point walks an empty dictionary because the
            // commands are added two lines later; each command starts stale on its own anyway.
            GetJobListOnceFromDMServer = false;
            GetJobHistoryOnceFromDMServer = false;

            // Must run before CreateRequiredFolders and before any browse call, since
            // GetParentEntity and GetJobInfoEntityChildren look up commands by container type and
            // log a missing key otherwise.
            InitializeGetJobListCommands();
            // Needs _container and ID, so it has to come after the container is stored above.
            m_dictCreateRequiredFolders = CreateRequiredFolders();

            // The subscription keeps this instance reachable from the aggregator until DisposeImp
            // unsubscribes it.
            _aggregator.GetEvent<OptionChangedEvent>().Subscribe(HandleOptionsChanged);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        /// 
        public List<IDMSRunHistory> GetRunHistory(IDMSEntity entity, string jobPath)
        {
            // Loads or refreshes m_runHistories first. In ONCE mode the path lookup below filters
            // that cache, and the entity lookup filters it as well, so it must not be null.
            GetAllRunHistory();

            List<IDMSRunHistory> jobRunHitory = null;
            // A non-empty jobPath takes precedence; the entity is used only when the path is null
            // or empty.
            if (!string.IsNullOrEmpty(jobPath))
            {
                jobRunHitory = GetRunHistory(jobPath);
            }
            else if (entity != null)
            {
                jobRunHitory = GetRunHistory(entity);
            }
            //Remove expired ones first, then add new ones.
            foreach (IDMSRunHistory history in _history.ToList())
            {
                // Entries are matched by ID only. RefreshRunHistory updates the object itself only
                // on its reload path; on its cached path it returns another object, which is
                // ignored here, so the entry in _history is left as it was.
                if (jobRunHitory.Any(x => x.ID == history.ID))
                {
                    RefreshRunHistory(history);
                }
                else
                {
                    _history.Remove(history);
                }
            }
            // New IDs are appended after the survivors, keeping their order; for example _history
            // {A, B} with server histories {B, C} becomes {B, C}, with B refreshed and C added.
            foreach (IDMSRunHistory history in jobRunHitory)
            {
                if (!_history.Any(x => x.ID == history.ID))
                {
                    _history.Add(history);
                }
            }
            // Returns the internal list itself, not a copy, so the caller sees later
            // reconciliations and must not change it while another call may be syncing it.
            return _history;
        }


        #region IDataMgmtServerJobService Members

        /// <summary>
        /// 
        /// </summary>
        public DMServerDataUpdateAction JobListUpdateActionType { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public bool GetJobListOnceFromDMServer
        {
            get
            {
                // True only while the stored action is ONCE; the setter maps false to ALWAYS, so
                // the two states are the only ones this property produces.
                return (JobListUpdateActionType == DMServerDataUpdateAction.ONCE);
            }
            set
            {
                // Every assignment, even one that repeats the current value, marks all job list
                // caches stale, so the next browse per container type reloads from the server.
                if (value)
                    JobListUpdateActionType = DMServerDataUpdateAction.ONCE;
                else
                    JobListUpdateActionType = DMServerDataUpdateAction.ALWAYS;

                //Maybe someone modified a job
                SetJobListsToStale();
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public DMServerDataUpdateAction JobHistoryUpdateActionType { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public bool GetJobHistoryOnceFromDMServer
        {
            get
            {
                // Mirrors the job list property for run histories: ONCE lets GetAllRunHistory,
                // GetRunHistory(path) and RefreshRunHistory reuse m_runHistories, and ALWAYS makes
                // them query the server on each call.
                return (JobHistoryUpdateActionType == DMServerDataUpdateAction.ONCE);
            }
            set
            {
                if (value)
                    JobHistoryUpdateActionType = DMServerDataUpdateAction.ONCE;
                else
                    JobHistoryUpdateActionType = DMServerDataUpdateAction.ALWAYS;

                // Dropping the cache forces the next history read to go to the server even in ONCE
                // mode, after which ONCE reuses that result.
                this.m_runHistories = null;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public string Name
        {
            // The server name shown to callers is the job client's host, and GetAllRunHistory
            // stamps it as ServerName on each history, which RefreshRunHistory then compares.
            get { return m_JobClient.Host; }
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsGarretraEnv
        {
            get { return m_JobClient.IsGarretraEnv; }
        }

        /// <summary>
        /// 
        /// </summary>
        public void SetGarretraEnv()
        {
            // Only the job client is changed; real-time clients copy this flag through
            // IsGarretraEnv when they are created.
            m_JobClient.SetGarretraEnv();
        }

        /// <summary>
        /// 
        /// </summary>
        public void UnsetGarretraEnv()
        {
            m_JobClient.UnsetGarretraEnv();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public IServerVersionInfoEx GetServerVersion()
        {
            // Returns null until a Connect or UnsecureConnect has reached ConnectImp's version
            // query.
            return m_DISServerVersionInfo;
        }


        /// <summary>
        /// 
        /// </summary>
        public bool ValidServerVersion { get; set; }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public string ConnectionDetails()
        {
            // Holds "None" until the first connect attempt, then the text left by the latest one.
            return m_strConectionDetails;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool UnsecureConnect()
        {
            // The communication-error flag is discarded, so a network failure shows up only as a
            // false return.
            bool ok;
            return UnsecureConnect(out ok);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="networkCommunicationError"></param>
        /// <returns></returns>
        /// <exception cref="DISClientException"></exception>
        /// <exception cref="Exception"></exception>
        public bool UnsecureConnect(out bool networkCommunicationError)
        {
            // Connects with null credentials and bSecured false, so no authentication server is
            // created. A communication error is swallowed: it sets the flag, records the detail
            // and returns false. Any other DIS client error or exception is recorded and rethrown.
            bool connected = false;
            networkCommunicationError = false;
            lock (m_lock)
            {
                try
                {
                    ConnectImp(false, null, null, null, false);
                    connected = true;
                    // IsConnected has a private setter and this class only ever sets it to true,
                    // on a successful connect.
                    IsConnected = true;
                }
                catch (DISClientException ex)
                {
                    // DISClientCommunicationException is checked as a subtype of
                    // DISClientException; only that kind counts as a network problem.
                    networkCommunicationError = ex is DISClientCommunicationException;
                    m_strConectionDetails = ex.Detail;
                    log.Debug(m_strConectionDetails);
                    if (!networkCommunicationError)
                        throw;
                }
                catch (Exception ex)
                {
                    m_strConectionDetails = ex.Message;
                    log.Debug(m_strConectionDetails);
                    throw;
                }
            }
            return (connected);
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// 
        /// </summary>
        public string InitErrorMsg
        {
            get { return (m_JobClient == null ? null : m_JobClient.InitErrorMsg); }
        }

        /// <summary>
        /// 
        /// </summary>
        public string InitErrorDetail
        {
            get { return (m_JobClient == null ? null : m_JobClient.InitErrorDetail); }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="credInfo"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        /// <exception cref="DISClientException"></exception>
        /// <exception cref="Exception"></exception>
        public bool Connect(IDmsCredentialsInfo credInfo, out string errorMessage)
        {
            bool ok = false;
            return (Connect(credInfo, out errorMessage, out ok));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="credInfo"></param>
        /// <param name="errorMessage"></param>
        /// <param name="networkCommunicationError"></param>
        /// <returns></returns>
        /// <exception cref="DISClientException"></exception>
        /// <exception cref="Exception"></exception>
        public bool Connect(IDmsCredentialsInfo credInfo, out string errorMessage, out bool networkCommunicationError)
        {
            lock (m_lock)
            {
                networkCommunicationError = false;
                errorMessage = null;
                // Null credentials take the unsecured path, which rethrows non-network errors and
                // leaves both out values at their defaults. Otherwise the user and password go to
                // the secured overload without a token or domain.
                return (credInfo == null ? UnsecureConnect() : Connect(credInfo.User, credInfo.Password, out errorMessage, out networkCommunicationError));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public bool Connect(string userId, string password, out string errorMessage)
        {
            // Connects with a user and password only, without the platform token and with a null
            // domain.
            return (Connect(false, null, userId, password, out errorMessage));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <param name="errorMessage"></param>
        /// <param name="networkCommunicationError"></param>
        /// <returns></returns>
        /// <exception cref="DISClientException"></exception>
        /// <exception cref="Exception"></exception>
        public bool Connect(string userId, string password, out string errorMessage, out bool networkCommunicationError)
        {
            // The token flag is false and the domain is null; failures come back as false with
            // errorMessage set instead of an exception.
            return Connect(false, null, userId, password, out errorMessage, out networkCommunicationError);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public bool Connect(bool requiresGarretraToken, string domain, string userId, string password, out string errorMessage)
        {
            bool ok = false;
            // The network flag is discarded; callers see only the boolean and the message.
            return (Connect(requiresGarretraToken, domain, userId, password, out errorMessage, out ok));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="requiresGarretraToken"></param>
        /// <param name="domain"></param>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <param name="errorMessage"></param>
        /// <param name="networkCommunicationError"></param>
        /// <returns></returns>
        /// <exception cref="DISClientException"></exception>
        /// <exception cref="Exception"></exception>
        public bool Connect(bool requiresGarretraToken, string domain, string userId, string password, out string errorMessage, out bool networkCommunicationError)
        {
            // Unlike UnsecureConnect, every failure is caught here and returned as false with
            // errorMessage set. For example, calling before Initialize makes ConnectImp throw
            // InvalidOperationException, and its message comes back in errorMessage. The flag is
            // true only for communication errors.
            errorMessage = null;
            bool connected = false;
            networkCommunicationError = false;
            lock (m_lock)
            {
                try
                {
                    // bSecured true marks the stored version info as secured, which makes
                    // ConnectImp create and connect an authentication server as well.
                    ConnectImp(requiresGarretraToken, domain, userId, password, true);
                    connected = true;
                    IsConnected = true;
                }
                catch (DISClientException ex)
                {
                    networkCommunicationError = ex is DISClientCommunicationException;
                    errorMessage = ex.Detail;
                    m_strConectionDetails = errorMessage;
                    log.Debug(m_strConectionDetails);
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                    m_strConectionDetails = errorMessage;
                    log.Debug(m_strConectionDetails);
                }
            }
            return (connected);
        }

        /// <summary>
        /// 
        /// </summary>
        public string ID
        {
            // Fixed for the lifetime of the instance; see m_strId.
            get { return m_strId; }
        }



        /// <summary>
        /// 
        /// </summary>
        protected string Domain
        {
            // Stored by ConnectImp and passed to the platform credential lookup whenever the token
            // flag is set.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        protected bool RequiresGARRETRAToken
        {
            // Stored by ConnectImp. When true, resetCredentialsIf fetches platform credentials
            // before each server call, and CreateDMAuthServerService uses platform credentials for
            // the authentication server.
            get;
            set;
        }

        /// <summary>
        /// 
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                // Delegates to the job client, so it becomes true only after InitializeImp has
                // initialized m_JobClient; AssertIsInitialized and InitializeImp both rely on it.
                return m_JobClient.IsInitialized;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public IList<IDMSEntity> GetRequiredFolders()
        {
            // Builds a new list each call, but the entities in it are the same objects held in the
            // dictionary.
            return (new List<IDMSEntity>(m_dictCreateRequiredFolders.Values));
        }

        /// <summary>
        /// 
        /// </summary>
        public int Timeout
        {
            get
            {
                // The operation timeout as the job client reports it, which SetTimeout and the
                // Initialize overloads set.
                return m_JobClient.Timeout;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="info"></param>
        public void GetInitializeInfo(out IDmsInitializeInfo info)
        {
            // Snapshots the job client's host, port, timeout, current user name and password, plus
            // the token flag and domain, so a caller can rebuild the same connection;
            // CreateDMAuthServerService uses it to get the login for the authentication server.
            lock (m_lock)
            {
                IDmsServerNetworkInfo networkInfo = new DmsServerNetworkInfo()
                {
                    Host = m_JobClient.Host,
                    Port = m_JobClient.Port,
                    Timeout = Timeout
                };

                IDmsCredentialsInfo credInfo = new DmsCredentialsInfo()
                {
                    User = m_JobClient.UserName,
                    Password = m_JobClient.Password,
                    RequiresGARRETRAToken = this.RequiresGARRETRAToken,
                    Domain = this.Domain
                };

                info = new DmsInitializeInfo()
                {
                    DmsServerNetworkInfo = networkInfo,
                    DmsCredentialsInfo = credInfo
                };
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="networkInfo"></param>
        public void Initialize(IDmsServerNetworkInfo networkInfo)
        {
            // Validates the argument and its host before taking the lock, so a bad argument fails
            // without touching client state.
            if (networkInfo == null)
                throw new ArgumentNullException("info");

            if (networkInfo.Host == null)
                throw new ArgumentNullException("networkInfo.Host");

            lock (m_lock)
            {
                // Forwards the RtTimeout from the network info as well, so it replaces
                // m_iRtTimeout through InitializeImp.
                InitializeImp(networkInfo.Host, networkInfo.Port, networkInfo.Timeout, networkInfo.RtTimeout);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strServer"></param>
        /// <param name="iPort"></param>
        public void Initialize(string strServer, int iPort)
        {
            if (strServer == null)
                throw new ArgumentNullException("strServer");

            lock (m_lock)
            {
                // Timeouts come from application settings; a disabled setting gives 0. Both values
                // reach InitializeImp as non-null ints, so the job client is initialized with the
                // timeout overload and m_iRtTimeout is always overwritten.
                int iTimeout = 0;
                if (Props.Settings.Default.IsOperationTimeout)
                    iTimeout = Props.Settings.Default.IntervalOperationTimeout;

                int iRtTimeout = 0;
                if (Props.Settings.Default.IsRTTimeout)
                    iRtTimeout = Props.Settings.Default.IntervalRTTimeout;

                InitializeImp(strServer, iPort, iTimeout, iRtTimeout);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strServer"></param>
        /// <param name="iPort"></param>
        /// <param name="iTimeout"></param>
        public void Initialize(string strServer, int iPort, int iTimeout, int iRtTimeout)
        {
            if (strServer == null)
                throw new ArgumentNullException("strServer");

            lock (m_lock)
            {
                // Passes the caller's timeouts unchanged; as ints converted to nullable they
                // always have values.
                InitializeImp(strServer, iPort, iTimeout, iRtTimeout);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public void ForceRefreshOnNextGet()
        {
            // Only marks the caches stale; the reload happens lazily in the next call that goes
            // through UpdateJobList.
            SetJobListsToStale();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IDMSEntity> GetDmsDnsConnectionEntities()
        {
            // Reads the server's DSN connection list and keeps only entities whose Type is exactly
            // "DMSDSNConnection"; errors are logged and rethrown.
            AssertIsInitialized();

            IEnumerable<IDMSEntity> dmsDnsConnectionEntities = null;

            lock (m_lock)
            {
                try
                {
                    dmsDnsConnectionEntities = GetDmsEntities(DISJobType.DIS_JOB_TYPE_ENT_DSN_CONNECT);
                    // The Where filter is lazy: it runs when the caller enumerates the result,
                    // after the lock is released, over the list GetDmsEntities already built.
                    dmsDnsConnectionEntities = dmsDnsConnectionEntities.Where(e => { return (e.Type.Equals("DMSDSNConnection")); });
                }
                catch (Exception ex)
                {
                    log.Debug(ex);
                    throw ex;
                }
            }

            return (DMSCommon.ReturnEmptyOnNull(dmsDnsConnectionEntities));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobEntity"></param>
        public IGenerateWsdlRsp GenerateWsdl(IDMSEntity jobEntity)
        {
            // Uses the entity's path as the job name; a null entity throws before any server call.
            return (GenerateWsdl(jobEntity.Path, jobEntity.ContainerType));
        }

        /// <summary>
        /// 
        /// </summary>
        private void resetCredentialsIf()
        {
            // Credentials are refreshed only when the token flag is set. The empty defaults never
            // reach the client in that case, because the platform lookup always assigns its out
            // values.
            if (RequiresGARRETRAToken)
            {
                resetCredentials(m_JobClient, string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="disCommClient"></param>
        /// <param name="defaultUserId"></param>
        /// <param name="defaultPassword"></param>
        private void resetCredentials(IDisCommClient disCommClient, string defaultUserId, string defaultPassword)
        {
            // With the token flag off, the given defaults are set on the client as they are;
            // RunRtProcessService and RunRtDataService rely on this to copy the job client's user
            // and password. With it on, platform credentials replace them, and a failed lookup
            // throws DISClientException with the platform's message before anything is set.
            string strDUID = defaultUserId;
            string strDPWD = defaultPassword;
            string strMessage;

            if (RequiresGARRETRAToken && !FendeVel.Unity.DotNetBaseCpp.PlatformIdentity.GetCredentials(true, Domain, out strDUID, out strDPWD, out strMessage))
            {
                throw new DISClientException(strMessage);
            }

            disCommClient.SetCredentials(strDUID, strDPWD);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="strJobName"></param>
        /// <param name="strContainerType"></param>
        /// <returns></returns>
        public IGenerateWsdlRsp GenerateWsdl(string strJobName, string strContainerType)
        {
            IGenerateWsdlRsp rsp = null;
            // The cast value is only a placeholder that TryToDISJobType overwrites on success; it
            // is never sent to the server here.
            DISJobType jobType = (DISJobType)(-1);
            bool trySuccess = DMSCommon.TryToDISJobType(strContainerType, ref jobType);
            if (trySuccess)
            {
                // Credentials are refreshed right before the server call so a token-based login is
                // current for this request.
                resetCredentialsIf();
                DISGenerateWsdlRsp disRsp = m_JobClient.DISGenerateWsdl(strJobName, jobType);
                // The response is copied into a GenerateWsdlRsp, and the WsdlsGenerated event is
                // raised only after the server call has returned without throwing.
                rsp = new GenerateWsdlRsp(disRsp.AllSucceeded, disRsp.SuccessList, disRsp.ErrList);
                OnGenerateWsdlEvent(this.WsdlsGenerated, rsp);
            }
            else
            {
                // An unmapped container type is rejected with ArgumentException; no server call is
                // made and no event is raised.
                string strMsg = string.Format("Invalid strContainerType={0}", strContainerType);
                log.Debug(strMsg);
                throw new ArgumentException(strMsg);
            }
            return (rsp);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IDMSEntity> GetDmsDnsSavedConnectionEntities(bool bOdbc)
        {
            // Reads the saved DSN connection list and keeps one kind: ODBC saved connections when
            // bOdbc is true, plain saved connections otherwise.
            AssertIsInitialized();

            IEnumerable<IDMSEntity> dmsDnsConnectionEntities = null;

            lock (m_lock)
            {
                try
                {
                    dmsDnsConnectionEntities = GetDmsEntities(DISJobType.DIS_JOB_TYPE_ENT_DSN_SAVECONNNECT);
                    string strObjectType = (bOdbc ? "DMSDSNOdbcSavedConnection" : "DMSDSNSavedConnection");
                    // As with the connection list, this filter runs lazily when the caller
                    // enumerates, after the lock has been released.
                    dmsDnsConnectionEntities = dmsDnsConnectionEntities.Where(e => { return (e.Type.Equals(strObjectType)); });
                }
                catch (Exception ex)
                {
                    log.Debug(ex);
                    throw ex;
                }
            }

            return (DMSCommon.ReturnEmptyOnNull(dmsDnsConnectionEntities));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="entityId"></param>
        /// <param name="parentEntity"></param>
        public bool GetParentEntity(string entityId, out IDMSEntity parentEntity)
        {
            // Null or empty ids return false at once without needing initialization or the lock.
            parentEntity = null;

            if (string.IsNullOrEmpty(entityId))
                return (false);

            bool ok = false;

            // Searches the required folders first, where a match returns the folder itself as its
            // own parent. Otherwise it searches each cached job list; the first cache holding the
            // id decides, and the entity overload computes the parent. Caches that were never
            // executed are empty, so an id not yet browsed returns false.
            lock (m_lock)
            {
                // See if required folders are the entity's parent
                var requiredFolders =
                    from jd in m_dictCreateRequiredFolders.Values
                    where jd.ID == entityId
                    select jd;

                // Count() then First() enumerates the query twice; both passes run under the lock
                // over the same dictionary.
                if (requiredFolders.Count() > 0)
                {
                    parentEntity = requiredFolders.First();
                    ok = true;
                }
                else
                {
                    // Get the job info from cache and return the entity found
                    foreach (var getJobListCmd in m_collGetJobListCommands.Values)
                    {
                        var entities =
                            from jd in getJobListCmd.JobDataColl.Values
                            where jd.Entity.ID == entityId
                            select jd.Entity;

                        if (entities.Count() > 0)
                        {
                            // The nested call takes m_lock again on the same thread, which the
                            // re-entrant lock allows, and may throw if the service is not
                            // initialized.
                            ok = GetParentEntity(entities.First(), out parentEntity);
                            break;
                        }
                    }
                }
            }

            return (ok);
        }

        /// <summary>
        /// Returns the parent entity of the entity provided
        /// </summary>
        /// <param name="entity"></param>
        /// <returns>parent entity if found, null if not found</returns>
        public bool GetParentEntity(IDMSEntity entity, out IDMSEntity parentEntity)
        {
            // Unlike the id overload, this one asserts initialization first and throws
            // InvalidOperationException when the client is not initialized.
            AssertIsInitialized();

            parentEntity = null;
            bool ok = false;

            lock (m_lock)
            {
                // Leaving with return from inside the lock still releases it, since lock expands
                // to try/finally.
                if (entity == null || entity.Type == null)
                    return (false);

                // Check for entities that do not have parents
                // in the DMService tree of objects
                if (DMSCommon.IsRequiredFolderEntity(entity) || DMSCommon.IsServerEntity(entity))
                {
                    parentEntity = entity;
                    return (true);
                }

                // All children are not servers, and all children
                // have container types, so check container type
                if (entity.ContainerType == null || entity.Path == null)
                    return (false);

                // Get the parent path
                string strParentPath;
                // When GetParentDir finds a parent directory, the parent is looked up in the
                // container's cache; when it returns false, the parent is the required folder
                // registered for the container type.
                ok = DMSCommon.GetParentDir(entity.Path, out strParentPath);

                if (ok)
                {
                    // find the GetJobListCommand for the entity
                    GetJobListCommand getJobListCmd = null;
                    // A container type without a command leaves ok false and is only logged below.
                    ok = m_collGetJobListCommands.TryGetValue(entity.ContainerType, out getJobListCmd);

                    if (ok)
                    {
                        // The lookup key must be built the same way GetJobListCommand.Add builds
                        // its node keys, since matching is by exact JobData.Path equality.
                        string strFullyQualPath = DmsPathInfoNode.ToFullyQualifiedPath(entity.ContainerType, strParentPath);

                        var entities = 
                            from jd in getJobListCmd.JobDataColl.Values
                            where jd.Path == strFullyQualPath
                            select jd.Entity;

                        // Returns false when the parent folder is not in the cache, for example
                        // when that list has never been executed or was cleared by a failed
                        // Execute.
                        if (entities.Count() == 0)
                        {
                            ok = false;
                        }
                        else
                        {
                            parentEntity = entities.ElementAtOrDefault(0);
                        }
                    }
                    else
                    {
                        // The message names the dictionary symbolically; ok is already false from
                        // TryGetValue.
                        string strMsg = string.Format(Props.Resources.DmsKeyNotFoundInDictionary,entity.ID, "m_collGetJobListCommandsKeyedNodes");
                        log.Debug(strMsg);
                    }
                }
                else
                {
                    // This isn't a job entity change it to be a required entity
                    ok = m_dictCreateRequiredFolders.TryGetValue(entity.ContainerType, out parentEntity);
                }
            }

            return (ok);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns>File, folder, and required folder entities within the specified entity</returns>
        public IJobInfoEntityListContainer GetJobInfoEntityListContainer(IDMSEntity entity)
        {
            // Asserts initialization and locks around GetJobInfoEntityChildren, which may run a
            // stale command's Execute and reach the server.
            AssertIsInitialized();
            lock (m_lock)
            {
                return (GetJobInfoEntityChildren(entity));
            }
        }

        /// <summary>
        /// Delete a DataMgmtServerService job.
        /// </summary>
        /// <param name="jobEntity"></param>
        public void Delete(IDMSEntity jobEntity)
        {
            // The server delete runs before the event, so EntityDeleted is raised only for
            // deletions the server accepted; failures are logged with the entity and rethrown
            // unchanged.
            AssertIsInitialized();

            lock (m_lock)
            {
                try
                {
                    DeleteImp(jobEntity.ContainerType, jobEntity.Path);

                    OnEntityEvent(this.EntityDeleted, jobEntity);
                }
                catch (Exception ex)
                {
                    string strMsg = string.Format("Delete failed where jobEntity={0}|ex={1}", jobEntity, ex.Message);
                    log.Debug(strMsg);
                    throw;
                }
            }
        }

        /// <summary>
        /// Delete a DataMgmtServerService job.
        /// </summary>
        /// <param name="strContainerType"></param>
        /// <param name="strDisPath"></param>
        public void Delete(string strContainerType, string strDisPath)
        {
            AssertIsInitialized();

            lock (m_lock)
            {
                try
                {
                    DeleteImp(strContainerType, strDisPath);
                    // No entity was given, so one is built from the path and container type for
                    // the event; it is created only after the delete succeeded.
                    DMSEntity jobEntity = DMSCommon.CreateFileEntity(_container, m_strId, strDisPath, strContainerType);
                    OnEntityEvent(this.EntityDeleted, jobEntity);
                }
                catch (Exception ex)
                {
                    string strMsg = string.Format("Delete failed where strContainerType={0}|strDisPath={1}|ex={2}", strContainerType, strDisPath, ex.Message);
                    log.Debug(strMsg);
                    throw;
                }
            }
        }

        /// <summary>
        /// Download a DataMgmtServerService job file.
        /// </summary>
        /// <param name="jobEntity"></param>
        /// <param name="strLocalFileName"></param>
        public void Download(IDMSEntity jobEntity, string strLocalFileName)
        {
            // Downloads the job file for the entity's path and container type into the local file,
            // raising EntityDownloaded only after success; failures are logged and rethrown.
            AssertIsInitialized();

            lock (m_lock)
            {
                try
                {
                    DownloadJobFileImp(jobEntity.ContainerType, jobEntity.Path, strLocalFileName);
                    OnEntityEvent(this.EntityDownloaded, jobEntity);
                }
                catch (Exception ex)
                {
                    string strMsg = string.Format("DownloadJobFile failed where jobEntity={0}|strLocalFileName={1}|ex={2}", jobEntity, strLocalFileName, ex.Message);
                    log.Debug(strMsg);
                    throw;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobEntity"></param>
        /// <param name="strLocalFileName"></param>
        public void DownloadWsdl(IDMSEntity jobEntity, string strLocalFileName)
        {
            AssertIsInitialized();

            lock (m_lock)
            {
                try
                {
                    // Maps the job's container type to its WSDL container type, so the same path
                    // fetches the generated WSDL file instead of the job file.
                    string strWsdlContainerType = DMSCommon.toWsdlContainerType(jobEntity.ContainerType);
                    DownloadJobFileImp(strWsdlContainerType, jobEntity.Path, strLocalFileName);
                    OnEntityEvent(this.WsdlDownloaded, jobEntity);
                }
                catch (Exception ex)
                {
                    string strMsg = string.Format("DownloadJobFileImp failed where jobEntity={0}|strLocalFileName={1}|ex={2}", jobEntity, strLocalFileName, ex.Message);
                    log.Debug(strMsg);
                    throw;
                }
            }
        }

        /// <summary>
        /// Download a DataMgmtServerService job file.
        /// </summary>
        /// <param name="strContainerType"></param>
        /// <param name="strDisPath"></param>
        /// <param name="strLocalFileName"></param>
        public void Download(string strContainerType, string strDisPath, string strLocalFileName)
        {
            // Same as the entity overload but builds the event entity from the path after the
            // download succeeds.
            AssertIsInitialized();

            lock (m_lock)
            {
                try
                {
                    DownloadJobFileImp(strContainerType, strDisPath, strLocalFileName);
                    DMSEntity jobEntity = DMSCommon.CreateFileEntity(_container, m_strId, strDisPath, strContainerType);
                    OnEntityEvent(this.EntityDownloaded, jobEntity);
                }
                catch (Exception ex)
                {
                    string strMsg = string.Format("DownloadJobFile failed where strContainerType={0}|strDisPath={1}|strLocalFileName={2}|ex={3}", strContainerType, strDisPath, strLocalFileName, ex.Message);
                    log.Debug(strMsg);
                    throw;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobEntity"></param>
        /// <param name="strLocalFileName"></param>
        public void Upload(IDMSEntity jobEntity, string strLocalFileName, bool copyAndReplace)
        {
            // AssertIsInitialized runs inside UploadImp; if the upload throws, the exception
            // leaves before EntityUploaded is raised.
            lock (m_lock)
            {
                UploadImp(jobEntity.ContainerType, jobEntity.Path, strLocalFileName, copyAndReplace);
                OnEntityEvent(this.EntityUploaded, jobEntity);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strContainerType"></param>
        /// <param name="strDisPath"></param>
        /// <param name="strLocalFileName"></param>
        /// <returns></returns>
        public IDMSEntity Upload(string strContainerType, string strDisPath, string strLocalFileName, bool copyAndReplace)
        {
            // Returns the entity built from the path, the same object passed with EntityUploaded.
            DMSEntity jobEntity = null;
            lock (m_lock)
            {
                UploadImp(strContainerType, strDisPath, strLocalFileName, copyAndReplace);
                jobEntity = DMSCommon.CreateFileEntity(_container, m_strId, strDisPath, strContainerType);
                OnEntityEvent(this.EntityUploaded, jobEntity);
            }
            return (jobEntity);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strContainerType"></param>
        /// <param name="strDisPath"></param>
        /// <param name="strLocalFileName"></param>
        protected void UploadImp(string strContainerType, string strDisPath, string strLocalFileName, bool copyAndReplace)
        {
            // Shared by both Upload overloads; it takes m_lock again, which is re-entrant, and
            // logs the failing arguments before rethrowing.
            AssertIsInitialized();

            lock (m_lock)
            {
                try
                {
                    UploadJobFileImp(strContainerType, strDisPath, strLocalFileName, copyAndReplace);
                }
                catch (Exception ex)
                {
                    string strMsg = string.Format("UploadJobFile failed where strContainerType={0}|strDisPath={1}|strLocalFileName={2}|ex={3}", strContainerType, strDisPath, strLocalFileName, ex.Message);
                    log.Debug(strMsg);
                    throw;
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobEntity"></param>
        public int DeleteJobData(IDMSEntity jobEntity)
        {
            // Only job file entities are handled; any other entity is logged and 0 is returned.
            // The histories come from the private GetRunHistory(entity), which may reload them
            // from the server.
            AssertIsInitialized();
            int deleteCount = 0;
            lock (m_lock)
            {
                if (DMSCommon.IsJobFileEntity(jobEntity))
                {
                    IEnumerable<IDMSRunHistory> histories = GetRunHistory(jobEntity);
                    // The count comes from the collection overload, which skips histories it
                    // cannot delete.
                    deleteCount = DeleteJobData(histories);
                }
                else
                {
                    string strMsg = string.Format("Unexpected jobEntity={0}", jobEntity);
                    log.Debug(strMsg);
                }
            }
            return (deleteCount);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="histories"></param>
        public int DeleteJobData(IEnumerable<IDMSRunHistory> histories)
        {
            // Each history is tried on its own: those isDeletable rejects are skipped silently,
            // and failures are logged without stopping the loop. The result counts successful
            // deletes; for example, three histories where one is not deletable and one throws give
            // 1.
            AssertIsInitialized();
            int deleteCount = 0;

            lock (m_lock)
            {
                foreach (IDMSRunHistory history in histories)
                {
                    try
                    {
                        if (DMSCommon.isDeletable(history.RunState))
                        {
                            resetCredentialsIf();
                            m_JobClient.DeleteJobLog(history.JobId);
                            // The event is raised per deleted history, right after its log delete
                            // succeeds.
                            OnRunHistoryEvent(this.JobDataDeleted, history);
                            ++deleteCount;
                        }
                    }
                    catch (Exception ex)
                    {
                        string strMsg = string.Format("Failed to delete job log where jobId={0}, Exception.Message={1}", history.JobId, ex.Message);
                        log.Debug(strMsg);
                    }
                }
            }
            return (deleteCount);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="histories"></param>
        /// <param name="errorInfoColl"></param>
        public void StopJobs(IEnumerable<IDMSRunHistory> histories, out IEnumerable<IDmsItemErrorInfo<IDMSRunHistory>> errorInfoColl)
        {
            // Requests a stop, not a kill, for each history. JobStopped is raised once even when
            // some requests failed; the failures come back in errorInfoColl.
            AssertIsInitialized();

            lock (m_lock)
            {
                TerminateJobs(histories, false, out errorInfoColl);
                OnEvent(this.JobStopped, new EventArgs());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public void UnloadProcesses()
        {
            AssertIsInitialized();

            lock (m_lock)
            {
                resetCredentialsIf();

                // Credentials are refreshed just before the unload request, as for the other
                // server calls under the lock.
                m_JobClient.UnloadProcesses();

            }
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="histories"></param>
        /// <param name="errorInfoColl"></param>
        public void TerminateJobs(IEnumerable<IDMSRunHistory> histories, out IEnumerable<IDmsItemErrorInfo<IDMSRunHistory>> errorInfoColl)
        {
            // Same flow as StopJobs but with the kill flag set; JobTerminated is raised once after
            // all requests, whether or not some failed.
            AssertIsInitialized();
            lock (m_lock)
            {
                TerminateJobs(histories, true, out errorInfoColl);
                OnEvent(this.JobTerminated, new EventArgs());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobEntity"></param>
        /// <param name="bGenStats"></param>
        /// <param name="lstValue"></param>
        public void RunArchJob(IDMSEntity jobEntity, bool bGenStats, IEnumerable<IDmsVariableNameValuePair> lstValue)
        {
            // Runs only entities whose container type maps to the arch job type; the variables are
            // converted with ConvertTo(lstValue, true) before the call.
            AssertIsInitialized();

            // Starts true and is cleared only inside the accepted branch, so the
            // InvalidOperationException for a wrong or unmapped type is thrown after the lock is
            // released.
            bool invalidArg = true;

            DISJobType jobType = (DISJobType)(-1);
            lock (m_lock)
            {
                if (DMSCommon.TryToDISJobType(jobEntity.ContainerType, ref jobType)
                    && (jobType == DISJobType.DIS_JOB_TYPE_ARCH))
                {
                    invalidArg = false;
                    resetCredentialsIf();

                    m_JobClient.RunArchJob(jobEntity.Path, bGenStats, Objects.DMSCommon.ConvertTo(lstValue, true));
                    // JobEntityRun is raised only after RunArchJob has returned without throwing.
                    OnEntityEvent(this.JobEntityRun, jobEntity);
                }
            }

            if (invalidArg)
            {
                string strMsg = string.Format("Invalid entity={0}", jobEntity);
                log.Debug(strMsg);
                throw new InvalidOperationException(strMsg);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobEntity"></param>
        /// <param name="bAppend"></param>
        /// <param name="strReportName"></param>
        /// <param name="strDescription"></param>
        /// <param name="bGenerateStats"></param>
        /// <param name="lstValues"></param>
        public void RunProfileJob(IDMSEntity jobEntity, bool bAppend, string strReportName, string strDescription, bool bGenerateStats, IEnumerable<IDmsVariableNameValuePair> lstValues)
        {
            // Same pattern as RunArchJob but accepts only the profile job type and passes the
            // append flag, report name, description and statistics flag through to RunProfJob.
            AssertIsInitialized();

            bool invalidArg = true;

            DISJobType jobType = (DISJobType)(-1);
            lock (m_lock)
            {
                if (DMSCommon.TryToDISJobType(jobEntity.ContainerType, ref jobType)
                    && (jobType == DISJobType.DIS_JOB_TYPE_PROFILE))
                {
                    invalidArg = false;
                    resetCredentialsIf();

                    m_JobClient.RunProfJob(jobEntity.Path, bAppend, strReportName, strDescription, bGenerateStats, Objects.DMSCommon.ConvertTo(lstValues, true));
                    OnEntityEvent(this.JobEntityRun, jobEntity);
                }
            }

            if (invalidArg)
            {
                string strMsg = string.Format("Invalid entity={0}", jobEntity);
                log.Debug(strMsg);
                throw new InvalidOperationException(strMsg);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobEntity"></param>
        /// <param name="lstVarValues"></param>
        /// <returns></returns>
        public IEnumerable<IDmsVariableNameValuePair> RunRtProcessService(IDMSEntity jobEntity, IEnumerable<IDmsVariableNameValuePair> lstVarValues)
        {
            // Copies the connection settings under the lock, then runs the process service on a
            // separate real-time client outside the lock, so a long-running service does not hold
            // m_lock.
            AssertIsInitialized();

            bool invalidArg = true;
            DISJobType jobType = (DISJobType)(-1);
            IList<IDmsVariableNameValuePair> arrValues = null;

            string strDisHost = String.Empty;
            string strDisUserId = String.Empty;
            string strDisPassword = String.Empty;
            int iRtTimeout = -1;
            int iDisPort = -1;
            bool bSecured;
            bool bGarretraEnv;

            lock (m_lock)
            {
                strDisHost = m_JobClient.Host;
                strDisUserId = m_JobClient.UserName;
                strDisPassword = m_JobClient.Password;
                iRtTimeout = m_iRtTimeout;
                iDisPort = m_JobClient.Port;
                // Reads IsSecured from the stored version info, so a connect must have happened
                // first; before that the field is null.
                bSecured = m_DISServerVersionInfo.IsSecured;
                bGarretraEnv = IsGarretraEnv;
            }
            if (DMSCommon.TryToDISJobType(jobEntity.ContainerType, ref jobType)
                && (jobType == DISJobType.DIS_JOB_TYPE_RT_PROCESS))
            {
                invalidArg = false;

                // The client is disposed by the using block once the outputs have been converted.
                using (IDisRtCommClient service = new DISDotNetRtCommClient(jobEntity.Path, 1))
                {
                    service.Initialize(strDisHost, iDisPort, iRtTimeout);
                    // Credentials are applied only for secured connections. With the token flag
                    // off, the job client's stored user and password are copied; with it on, fresh
                    // platform credentials replace them.
                    if (bSecured)
                    {
                        resetCredentials(service, strDisUserId, strDisPassword);
                    }
                    // The Garretra flag is copied from the job client, since a new client does not
                    // share its state.
                    if (bGarretraEnv)
                    {
                        service.SetGarretraEnv();
                    }
                    DISRunWorkflowServiceRsp rsp = service.RunWorkflowService(jobEntity.Path, Objects.DMSCommon.ConvertTo(lstVarValues, true));
                    // A null output set becomes an empty list, so callers get an empty result
                    // rather than null.
                    if (rsp.Outputs == null)
                    {
                        arrValues = new List<IDmsVariableNameValuePair>();
                    }
                    else
                    {
                        arrValues = Objects.DMSCommon.ConvertTo(rsp.Outputs);
                    }
                    OnEntityEvent(this.ServiceEntityRun, jobEntity);
                }
            }

            if (invalidArg)
            {
                string strMsg = string.Format("Invalid entity={0}", jobEntity);
                log.Debug(strMsg);
                throw new InvalidOperationException(strMsg);
            }

            return (DMSCommon.ReturnEmptyOnNull(arrValues));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobEntity"></param>
        /// <param name="inNames"></param>
        /// <param name="outNames"></param>
        public void GetVariableNames(IDMSEntity jobEntity, out IEnumerable<string> inNames, out IEnumerable<string> outNames)
        {
            lock (m_lock)
            {
                // Delegates with the entity's path and container type; a null entity throws before
                // the lock is entered.
                GetVariableNames(jobEntity.Path, jobEntity.ContainerType, out inNames, out outNames);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="strType"></param>
        /// <param name="inNames"></param>
        /// <param name="outNames"></param>
        public void GetVariableNames(string strPath, string strType, out IEnumerable<string> inNames, out IEnumerable<string> outNames)
        {
            AssertIsInitialized();

            DISJobType jobType = (DISJobType)(-1);
            // The type is mapped before the lock, but an unmapped type throws
            // InvalidOperationException inside it, with no server call.
            bool trySuccess = DMSCommon.TryToDISJobType(strType, ref jobType);

            lock (m_lock)
            {
                if (trySuccess)
                {
                    resetCredentialsIf();
                    IList<string> inputs;
                    IList<string> outputs;
                    // The job client fills both lists, and they are returned as they are, without
                    // copying.
                    m_JobClient.GetWorkflowJobParams(strPath, jobType, out inputs, out outputs);
                    inNames = inputs;
                    outNames = outputs;
                }
                else
                {
                    string strMsg = string.Format("Invalid type={0}", strType);
                    log.Debug(strMsg);
                    throw new InvalidOperationException(strMsg);
                }
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="inFieldDefinitions"></param>
        /// <param name="outFieldDefinitions"></param>
        public void GetRTDataColDefs(IDMSEntity entity, out IList<IDmsFieldDefinition> inFieldDefinitions, out IList<IDmsFieldDefinition> outFieldDefinitions)
        {
            // The variable names are read as well but dropped by the overload called here.
            GetRTDataColDefs(entity.Path, out inFieldDefinitions, out outFieldDefinitions);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="inFieldDefinitions"></param>
        /// <param name="outFieldDefinitions"></param>
        /// <param name="inVariableNames"></param>
        /// <param name="outVariableNames"></param>
        public void GetRTDataColVarDefs(IDMSEntity entity, out IList<IDmsFieldDefinition> inFieldDefinitions, out IList<IDmsFieldDefinition> outFieldDefinitions, out IList<string> inVariableNames, out IList<string> outVariableNames)
        {
            GetRTDataColVarDefs(entity.Path, out inFieldDefinitions, out outFieldDefinitions, out inVariableNames, out outVariableNames);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="inFieldDefinitions"></param>
        /// <param name="outFieldDefinitions"></param>
        public void GetRTDataColDefs(string strPath, out IList<IDmsFieldDefinition> inFieldDefinitions, out IList<IDmsFieldDefinition> outFieldDefinitions)
        {
            // Both variable-name outputs are collected and discarded; only the field definitions
            // reach the caller.
            IList<string> inVariableNames;
            IList<string> outVariableNames;
            GetRTDataColVarDefs(strPath, out inFieldDefinitions, out outFieldDefinitions, out inVariableNames, out outVariableNames);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="inFieldDefinitions"></param>
        /// <param name="outFieldDefinitions"></param>
        /// <param name="inVariableNames"></param>
        /// <param name="outVariableNames"></param>
        public void GetRTDataColVarDefs(string strPath, out IList<IDmsFieldDefinition> inFieldDefinitions, out IList<IDmsFieldDefinition> outFieldDefinitions, out IList<string> inVariableNames, out IList<string> outVariableNames)
        {
            // RtIoInfo returns the counts, and the indexed calls then read each input field,
            // output field, input variable and output variable in turn. All of them run within one
            // hold of m_lock, so no other call on this service can come between them.
            AssertIsInitialized();

            lock (m_lock)
            {
                resetCredentialsIf();
                DISRtIoInfoRsp rsp = m_JobClient.RtIoInfo(strPath);

                // Each loop runs from 0 to its count minus one; for example NumInputFields 2 reads
                // RtInputFieldInfo(0) and RtInputFieldInfo(1).
                IList<IDmsFieldDefinition> inFlds = new List<IDmsFieldDefinition>(rsp.NumInputFields);
                for (int i = 0; i < rsp.NumInputFields; ++i)
                {
                    DISRtFieldInfoRsp infoRsp = m_JobClient.RtInputFieldInfo(i);
                    inFlds.Add(Objects.DMSCommon.ConvertTo(infoRsp));
                }

                IList<IDmsFieldDefinition> outFlds = new List<IDmsFieldDefinition>(rsp.NumInputFields);
                for (int i = 0; i < rsp.NumOutputFields; ++i)
                {
                    DISRtFieldInfoRsp infoRsp = m_JobClient.RtOutputFieldInfo(i);
                    outFlds.Add(Objects.DMSCommon.ConvertTo(infoRsp));
                }

                // Variable names are copied into new lists one by one, in the order the client
                // returns them.
                IList<string> inVars = new List<string>(rsp.NumInputVariables);
                for (int i = 0; i < rsp.NumInputVariables; ++i)
                {
                    string strName = m_JobClient.RtInputVariableName(i);
                    inVars.Add(strName);
                }

                IList<string> outVars = new List<string>(rsp.NumOutputVariables);
                for (int i = 0; i < rsp.NumOutputVariables; ++i)
                {
                    string strName = m_JobClient.RtOutputVariableName(i);
                    outVars.Add(strName);
                }

                inFieldDefinitions = inFlds;
                outFieldDefinitions = outFlds;
                inVariableNames = inVars;
                outVariableNames = outVars;
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="jobEntity"></param>
        /// <param name="lstVarValues"></param>
        /// <param name="inData"></param>
        /// <returns></returns>
        public IRunRtDataServiceResult RunRtDataService(IDMSEntity jobEntity, IEnumerable<IDmsVariableNameValuePair> lstVarValues, IDmsRtDataTable inData)
        {
            // Copies the connection settings under the lock, then outside it creates a real-time
            // client. It declares the input fields, loads the rows and runs the service. Output
            // variables, field definitions and data are copied into managed objects before the
            // client is disposed.
            AssertIsInitialized();

            bool invalidArg = true;

            DISJobType jobType = (DISJobType)(-1);
            // inData is read before the type check, so a null table throws NullReferenceException
            // even for an entity of the wrong type.
            IEnumerable<IDmsDataRow> inRows = inData.Rows;
            IEnumerable<IDmsFieldDefinition> inFieldDefinitions = inData.FieldDefinitions;
            DmsRtDataTable outRes;
            RunRtDataServiceResult result = RunRtDataServiceResult.CreateEmptyResult();

            string strDisHost = String.Empty;
            string strDisUserId = String.Empty;
            string strDisPassword = String.Empty;
            int iRtTimeout = -1;
            int iDisPort = -1;
            bool bSecured;
            bool bGarretraEnv;

            lock (m_lock)
            {
                strDisHost = m_JobClient.Host;
                strDisUserId = m_JobClient.UserName;
                strDisPassword = m_JobClient.Password;
                iRtTimeout = m_iRtTimeout;
                iDisPort = m_JobClient.Port;
                // As in RunRtProcessService, the stored version info must exist, so a connect is
                // needed first.
                bSecured = m_DISServerVersionInfo.IsSecured;
                bGarretraEnv = IsGarretraEnv;
            }

            if (DMSCommon.TryToDISJobType(jobEntity.ContainerType, ref jobType)
                && (jobType == DISJobType.DIS_JOB_TYPE_DATASERVICE))
            {
                // The client is created with the number of input fields, which must match the
                // SetInfieldInfo calls that follow.
                int iFields = inFieldDefinitions.Count();
                invalidArg = false;

                using (IDisRtCommClient service = new DISDotNetRtCommClient(jobEntity.Path, iFields))
                {
                    service.Initialize(strDisHost, iDisPort, iRtTimeout);
                    if (bSecured)
                    {
                        resetCredentials(service, strDisUserId, strDisPassword);
                    }
                    if (bGarretraEnv)
                    {
                        service.SetGarretraEnv();
                    }
                    // Field indexes follow the enumeration order of the definitions, starting at
                    // 0.
                    int iField = 0;
                    if (inFieldDefinitions != null)
                    {
                        foreach (var fd in inFieldDefinitions)
                        {
                            service.SetInfieldInfo(iField, fd.Name, fd.FieldType, fd.Length);
                            ++iField;
                        }
                    }
                    if (inRows != null)
                    {
                        foreach (var fr in inRows)
                        {
                            // Each row is added first; its values are then set by position from 0,
                            // so values must come in the same order as the field definitions.
                            service.AddRow();
                            iField = 0;
                            foreach (var fv in fr.Values)
                            {
                                service.SetDataValue(iField, fv);
                                ++iField;
                            }
                        }
                    }
                    // Runs without variables when none are given or when ConvertTo yields none, so
                    // a non-empty input that converts to an empty list still takes the plain Run
                    // path.
                    if ((lstVarValues == null)
                        || (lstVarValues.Count() == 0))
                    {
                        service.Run();
                    }
                    else
                    {
                        IList<DISArchVarValue> lstInVariables = FendeVel.Unity.IntegrationServers.Objects.DMSCommon.ConvertTo(lstVarValues, true);
                        if (lstInVariables.Count() == 0)
                        {
                            service.Run();
                        }
                        else
                        {
                            service.Run(lstInVariables);
                        }
                    }
                    #region get output variables
                    // Output variables are read by index after Run and converted to name/value
                    // pairs.
                    int iVariables = service.OutputNumMacros();
                    ObservableCollection<IDmsVariableNameValuePair> outVarValues = new ObservableCollection<IDmsVariableNameValuePair>();
                    for (int i = 0; i < iVariables; ++i)
                    {
                        DISRtOutMacroRsp mr = service.OutputMacro(i);
                        outVarValues.Add(Objects.DMSCommon.ConvertTo(mr));
                    }
                    #endregion //get output variables

                    #region get output fields
                    // The output field count also sets how many values are read per output row
                    // below.
                    int iOutFields = service.OutputNumFields();
                    IList<IDmsFieldDefinition> outFieldDefinitions = new List<IDmsFieldDefinition>(iOutFields);
                    for (int i = 0; i < iOutFields; ++i)
                    {
                        DISRtFieldInfoRsp fr = service.OutputFieldInfo(i);
                        outFieldDefinitions.Add(Objects.DMSCommon.ConvertTo(fr));
                    }
                    #endregion //get output fields

                    #region get output data
                    // The memory locations from DmsDotNetRtCommClient due to the managed code
                    // wrapper are invalid once the c++ objects are disposed of.
                    // Therefore, all copies must be made before disposing of this object.
                    int iOutRows = service.OutputNumRows();
                    IList<IDmsDataRow> outRows = new List<IDmsDataRow>(iOutRows);
                    for (int iRow = 0; iRow < iOutRows; ++iRow)
                    {
                        List<string> rowVars = new List<string>(iOutFields);
                        for (int iOutField = 0; iOutField < iOutFields; ++iOutField)
                        {
                            // Values are read by field index and then row index; for example 3
                            // fields and 2 rows make 6 OutputData calls, and each row list gets 3
                            // strings.
                            string strValue = service.OutputData(iOutField, iRow);
                            rowVars.Add(strValue);
                        }
                        DmsDataRow outRow = new DmsDataRow()
                        {
                            Values = rowVars
                        };
                        outRows.Add(outRow);
                    }
                    #endregion //Get output data

                    outRes = new DmsRtDataTable()
                    {
                        Rows = outRows,
                        FieldDefinitions = outFieldDefinitions
                    };

                    result.DataTable = outRes;
                    result.OutVarValues = outVarValues;

                    // ServiceEntityRun is raised only after all outputs have been copied and while
                    // the client is still open.
                    OnEntityEvent(this.ServiceEntityRun, jobEntity);
                }
            }

            if (invalidArg)
            {
                string strMsg = string.Format("Invalid entity={0}", jobEntity);
                log.Debug(strMsg);
                throw new InvalidOperationException(strMsg);
            }

            return (result);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strJobId"></param>
        /// <param name="strFilePath"></param>
        public void GetExecutingJobInfo(string strJobId, string strFilePath)
        {
            // Uses 0 for the info flags.
            GetExecutingJobInfo(strJobId, strFilePath, 0);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strJobId"></param>
        /// <param name="strFilePath"></param>
        /// <param name="iInfoFlags"></param>
        public void GetExecutingJobInfo(string strJobId, string strFilePath, int iInfoFlags)
        {
            // Writes the executing-job information straight to the caller's file path, which the
            // caller owns afterwards.
            resetCredentialsIf();
            m_JobClient.GetExecutingJobInfo(strJobId, strFilePath, iInfoFlags);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strJobId"></param>
        public StreamReader GetExecutingJobInfo(string strJobId)
        {
            // Uses 0 for the info flags and returns the data in memory instead of a file.
            return (GetExecutingJobInfo(strJobId, 0));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strJobId"></param>
        /// <param name="iInfoFlags"></param>
        public StreamReader GetExecutingJobInfo(string strJobId, int iInfoFlags)
        {
            AssertIsInitialized();

            // This local named log hides the static logger for the rest of the method, so
            // log.Debug cannot be used in here.
            StreamReader log = null;

            lock (m_lock)
            {
                // A fresh GUID-named file in the temp directory keeps concurrent calls from
                // different instances apart; the finally block deletes it whether or not the fetch
                // succeeded.
                string dstFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".tmp");
                try
                {
                    resetCredentialsIf();
                    m_JobClient.GetExecutingJobInfo(strJobId, dstFileName, iInfoFlags);
                    if (File.Exists(dstFileName))
                    {
                        using (FileStream fsIn = File.OpenRead(dstFileName))
                        {
                            // SetLength makes GetBuffer expose iLen bytes, and the file is read
                            // straight into that buffer; the stream's position stays at 0, so the
                            // reader starts at the beginning.
                            int iLen = (int)fsIn.Length;
                            MemoryStream memStrm = new MemoryStream(iLen);
                            memStrm.SetLength(iLen);
                            fsIn.Read(memStrm.GetBuffer(), 0, iLen);
                            log = new StreamReader(memStrm);
                        }
                    }
                    else
                    {
                        // When the client produced no file, an empty reader is returned instead of
                        // null.
                        log = new StreamReader(new MemoryStream());
                    }
                }
                finally
                {
                    if (File.Exists(dstFileName))
                    {
                        File.Delete(dstFileName);
                    }
                }
            }

            return (log);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="histories"></param>
        public IDmsStreamedFileCollection GetJobLogs(IEnumerable<IDMSRunHistory> histories)
        {
            // Returns one reader per history, in the same order as the input; a history whose
            // fetch produced no file gets an empty reader, so the count always matches the
            // histories enumerated.
            AssertIsInitialized();

            DmsStreamedFileCollection streamFileColl = new DmsStreamedFileCollection();

            lock (m_lock)
            {
                // One temp file name is reused for every history. Each fetch is copied into memory
                // before the next, and any file left from an earlier fetch is deleted first.
                string dstFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()+".jfl");

                try
                {
                    foreach (IDMSRunHistory history in histories)
                    {
                        if (File.Exists(dstFileName))
                        {
                            File.Delete(dstFileName);
                        }

                        resetCredentialsIf();

                        // The callback refreshes credentials when the token flag is set;
                        // IntPtr.Zero is passed as its user data.
                        GetJobLogCallbackDelegate MyCallback = new GetJobLogCallbackDelegate(GetJobLogCallback);
                        using (new WaitCursor())
                        {
                            m_JobClient.GetJobLog(history.JobId, dstFileName, false, MyCallback, IntPtr.Zero);
                        }
                        if (File.Exists(dstFileName))
                        {
                            using (FileStream fsIn = File.OpenRead(dstFileName))
                            {
                                int iLen = (int)fsIn.Length;
                                MemoryStream memStrm = new MemoryStream(iLen);
                                memStrm.SetLength(iLen);
                                fsIn.Read(memStrm.GetBuffer(), 0, iLen);
                                // Each log is copied fully into memory before the next fetch,
                                // since the next iteration deletes and reuses the same temp file.
                                streamFileColl.JobLogs.Add(new StreamReader(memStrm));
                            }
                        }
                        else
                        {
                            streamFileColl.JobLogs.Add(new StreamReader(new MemoryStream()));
                        }
                    }
                }
                finally
                {
                    if (File.Exists(dstFileName))
                    {
                        File.Delete(dstFileName);
                    }
                }
            }

            return (streamFileColl);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="history"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public bool GetJobState(IDMSRunHistory history, string filename)
        {
            // Fetches job state into the caller's file and returns whether that file exists
            // afterwards; the file is left for the caller to delete.
            resetCredentialsIf();
            GetJobLogCallbackDelegate MyCallback = new GetJobLogCallbackDelegate(GetJobLogCallback);
            using (new WaitCursor())
            {
                m_JobClient.GetJobLog(history.JobId, filename, true, MyCallback, IntPtr.Zero);
            }

            return (System.IO.File.Exists(filename));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="iSlotsLeft"></param>
        /// <returns></returns>
        public IEnumerable<IDMSDataServiceInfo> GetLoadedDataServices(out int iSlotsLeft)
        {
            // Always refreshes from the server.
            return GetLoadedDataServices(true, out iSlotsLeft);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="bRefreshFromServer"></param>
        /// <param name="iSlotsLeft"></param>
        /// <returns></returns>
        public IEnumerable<IDMSDataServiceInfo> GetLoadedDataServices(bool bRefreshFromServer, out int iSlotsLeft)
        {
            // Returns one info object per loaded data service. The slot count comes from the
            // cached response.
            AssertIsInitialized();

            IList<IDMSDataServiceInfo> loadedDataServiceInfo = new List<IDMSDataServiceInfo>();

            lock (m_lock)
            {
                // Reloads when there is no cached response or when the caller asks for a refresh;
                // otherwise the last response is reused.
                if ((m_LoadedObjectCache == null)
                    | bRefreshFromServer)
                {
                    resetCredentialsIf();
                    m_LoadedObjectCache = m_JobClient.GetLoadedObjs(DISJobType.DIS_JOB_TYPE_DATASERVICE);
                }

                DISGetLoadedObjsRsp getLoadedObjsRsp = m_LoadedObjectCache;
                iSlotsLeft = getLoadedObjsRsp.SlotsLeft;

                // The count comes from the cached response, while each item is read from the job
                // client by index with GetLoadedObjsItem(i).
                for (int i = 0; i < getLoadedObjsRsp.Count; ++i)
                {
                    string strLdObjOwner = String.Empty;
                    string strFileOwner = String.Empty;
                    string strDataOwner = String.Empty;

                    DISGetLoadedObjsItemRsp getLoadedObjsItemRsp = m_JobClient.GetLoadedObjsItem(i);

                    // Public-data status is decided from the raw DataOwner before the owner fields
                    // are rewritten below.
                    bool bIsPublicData = String.IsNullOrEmpty(getLoadedObjsItemRsp.DataOwner);

                    // With an authentication server, owner ids are replaced by user names from
                    // GetUserByID; without one, both owners become empty strings. The
                    // loaded-object owner is set to an empty string in both cases.
                    if (m_AuthServer != null)
                    {
                        string strAccountName = null;

                        if (!String.IsNullOrEmpty(getLoadedObjsItemRsp.Fileowner))
                        {
                            strFileOwner = m_AuthServer.GetUserByID(getLoadedObjsItemRsp.Fileowner, out strAccountName);
                        }

                        if (!String.IsNullOrEmpty(getLoadedObjsItemRsp.DataOwner))
                        {
                            strDataOwner = m_AuthServer.GetUserByID(getLoadedObjsItemRsp.DataOwner, out strAccountName);
                        }
                    }
                    getLoadedObjsItemRsp.Fileowner = strFileOwner;
                    getLoadedObjsItemRsp.DataOwner = strDataOwner;
                    getLoadedObjsItemRsp.LdobjOwner = strLdObjOwner;

                    DMSDataServiceInfo info = new DMSDataServiceInfo(getLoadedObjsItemRsp, bIsPublicData);
                    loadedDataServiceInfo.Add(info);
                }
            }
            return  loadedDataServiceInfo;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public IEnumerable<IDMSDataServiceInfo> GetLoadedDataServices(IDMSEntity entity)
        {
            return GetLoadedDataServices(entity, true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="bRefreshFromServer"></param>
        /// <returns></returns>
        public IEnumerable<IDMSDataServiceInfo> GetLoadedDataServices(IDMSEntity entity, bool bRefreshFromServer)
        {
            // Narrows the loaded data services to those whose file path starts with the entity's
            // path, ignoring case; for example a path "A\B" matches files under "A\B\" and also
            // "A\BC".
            AssertIsInitialized();

            int iSlotsLeft = 0;
            IEnumerable<IDMSDataServiceInfo> loadedDataServiceInfo = null;

            lock (m_lock)
            {
                loadedDataServiceInfo = GetLoadedDataServices(bRefreshFromServer, out iSlotsLeft);
                // The filter is lazy and runs when the caller enumerates, after the lock is
                // released; it reads entity.Path at that time.
                loadedDataServiceInfo = loadedDataServiceInfo.Where(delegate(IDMSDataServiceInfo info)
                {
                    return info.File.StartsWith(entity.Path, StringComparison.CurrentCultureIgnoreCase);
                });
            }
            return loadedDataServiceInfo;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="coll"></param>
        /// <returns></returns>
        public IUnloadDataServiceResult UnloadDataService(IEnumerable<IDMSDataServiceInfo> coll)
        {
            AssertIsInitialized();
            lock (m_lock)
            {
                resetCredentialsIf();
                // The selected services are converted with the no-flush unload type;
                // DataServiceUnloaded is raised after the server replies, and the response is
                // wrapped for the caller.
                DISRtUnloadRsp rsp = m_JobClient.RtUnload(Objects.DMSCommon.ConvertTo(coll, DISRtaUnloadType.DIS_RTA_UNLOAD_NO_FLUSH));
                OnEvent(this.DataServiceUnloaded, new EventArgs());
                return (new UnloadDataServiceResult(rsp));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="coll"></param>
        /// <returns></returns>
        public IUnloadDataServiceResult UnloadDataServiceKill(IEnumerable<IDMSDataServiceInfo> coll)
        {
            AssertIsInitialized();
            lock (m_lock)
            {
                resetCredentialsIf();
                // Same as UnloadDataService but with the kill unload type, raising
                // DataServiceTerminated instead.
                DISRtUnloadRsp rsp = m_JobClient.RtUnload(Objects.DMSCommon.ConvertTo(coll, DISRtaUnloadType.DIS_RTA_UNLOAD_KILL));
                OnEvent(this.DataServiceTerminated, new EventArgs());
                return (new UnloadDataServiceResult(rsp));
            }
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        private List<IDMSRunHistory> GetRunHistory(IDMSEntity entity)
        {
            // Filters the full history list by the kind of entity. A server entity gets
            // everything, a required folder all histories of its container type, and a job folder
            // those whose path starts with the folder's path. A job file gets an exact path match;
            // comparisons ignore case.
            AssertIsInitialized();

            List<IDMSRunHistory> rhl = null;

            lock (m_lock)
            {
                if (DMSCommon.IsServerEntity(entity))
                {
                    rhl = GetAllRunHistory();
                }
                else if (DMSCommon.IsHistoricalContainerEntity(entity))
                {
                    if (DMSCommon.IsAnyFolderEntity(entity))
                    {
                        IList<IDMSRunHistory> histories = GetAllRunHistory();

                        if (DMSCommon.IsRequiredFolderEntity(entity))
                        {
                            // Container types are compared ignoring case, so a history's container
                            // type only has to differ in letter case to still match.
                            rhl = histories.Where(h => h.ContainerType.Equals(entity.ContainerType, StringComparison.CurrentCultureIgnoreCase)).ToList();
                        }
                        else if (DMSCommon.IsJobFolderEntity(entity))
                        {
                            // Subfolders only display on demand as the user expands the tree.
                            // This means that a folder can't contain a history of a job if it really
                            // doesn't know about it.  DI Studio currently does not support this even
                            // though there may be a call to do this by design.
                            rhl = histories.Where(h => h.ContainerType.Equals(entity.ContainerType, StringComparison.CurrentCultureIgnoreCase)
                                && h.Path.StartsWith(entity.Path, StringComparison.CurrentCultureIgnoreCase)).ToList();
                        }
                        else
                        {
                            string strMsg = string.Format(Props.Resources.DmsUnexpectedDMSEntity, entity);
                            log.Debug(strMsg);
                        }
                    }
                    else if (DMSCommon.IsJobFileTypeEntity(entity))
                    {
                        IList<IDMSRunHistory> histories = GetAllRunHistory();

                        // Matches container type and full path exactly, ignoring case; a history
                        // at the same path in another container type is excluded.
                        rhl = histories.Where(h => h.ContainerType.Equals(entity.ContainerType, StringComparison.CurrentCultureIgnoreCase)
                            && h.Path.Equals(entity.Path, StringComparison.CurrentCultureIgnoreCase)).ToList();
                    }
                    else
                    {
                        string strMsg = string.Format(Props.Resources.DmsUnexpectedDMSEntity, entity);
                        log.Debug(strMsg);
                    }
                }
                else
                {
                    // Entities that are neither servers nor historical containers are only logged
                    // and produce an empty list.
                    string strMsg = string.Format(Props.Resources.DmsUnexpectedDMSEntity, entity);
                    log.Debug(strMsg);
                }
            }

            // ToList makes a new list, so callers cannot change the cached list through it,
            // although the history objects are shared.
            return (DMSCommon.ReturnEmptyOnNull(rhl).ToList());
        }
        
        /// <summary>
        /// sets the services result tiemout
        /// </summary>
        /// <returns></returns>
        public void SetTimeout(int iTimeout)
        {
            // The operation timeout goes straight to the job client and requires initialization;
            // the real-time timeout below is only stored.
            AssertIsInitialized();

            m_JobClient.SetTimeout(iTimeout);
        }

        /// <summary>
        /// sets the services result tiemout
        /// </summary>
        /// <returns></returns>
        public void SetRtTimeout(int iTimeout)
        {
            // Takes effect for the next real-time client created; clients already running keep
            // their timeout.
            m_iRtTimeout = iTimeout;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public void Uninitialize()
        {
            // Terminates the job client under the lock and raises ServiceUninitialized after it
            // returns; the caches and the authentication server are left as they are.
            lock (m_lock)
            {
                resetCredentialsIf();
                m_JobClient.Terminate();
                OnEvent(this.ServiceUninitialized, new EventArgs());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public void SetCredentials(IDmsCredentialsInfo credInfo)
        {
            // Checks, in order: initialization, a null info object, an empty user name and a null
            // password; an empty password is accepted.
            AssertIsInitialized();

            if (credInfo == null)
                throw new ArgumentNullException("credInfo");

            lock (m_lock)
            {
                string strUserName = credInfo.User;
                string strPassword = credInfo.Password;

                if (String.IsNullOrEmpty(strUserName))
                    throw new ArgumentException("credInfo.User");

                if (strPassword == null)
                    throw new ArgumentNullException("credInfo.Password");

                SetCredentialsImp(strUserName, strPassword);
                // The event carries only the user name, not the password.
                OnEvent(this.CredentialsSet, new DMSCredentialsEventArgs(strUserName));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public void SetToUnsecureCredentials()
        {
            // Sets empty user and password on the client and raises CredentialsSet with default
            // args, which carry no user name.
            AssertIsInitialized();

            lock (m_lock)
            {
                string strUserName = String.Empty;
                string strPassword = String.Empty;

                SetCredentialsImp(strUserName, strPassword);
                OnEvent(this.CredentialsSet, new DMSCredentialsEventArgs());
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public IList<string> GetAccountIds()
        {
            lock (m_lock)
            {
                // Users come first, then groups, in the order the server returns them.
                IList<string> users = GetAccountIds(DMSSecurityAccountType.USER);
                IList<string> groups = GetAccountIds(DMSSecurityAccountType.GROUP);

                List<string> accounts = new List<string>();
                accounts.AddRange(users);
                accounts.AddRange(groups);
                return (accounts);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="accountType"></param>
        /// <returns></returns>
        public IList<string> GetAccountIds(DMSSecurityAccountType accountType)
        {
            lock (m_lock)
            {
                resetCredentialsIf();
                // Each account contributes the AccountId of its descriptor; an empty server list
                // yields an empty result.
                IList<DISSecurityAccount> accounts = m_JobClient.GetAccounts(accountType);
                IList<string> accountIds = new List<string>(accounts.Count);
                foreach (DISSecurityAccount account in accounts)
                {
                    accountIds.Add(account.AccountDescriptor.AccountId);
                }
                return (accountIds);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="accountType"></param>
        /// <param name="strAcctId"></param>
        /// <returns></returns>
        public IList<string> GetAccountIds(DMSSecurityAccountType accountType, string strAcctId)
        {
            lock (m_lock)
            {
                resetCredentialsIf();
                // Same as the previous overload but asks the server only for accounts matching the
                // given account id.
                IList<DISSecurityAccount> accounts = m_JobClient.GetAccounts(accountType, strAcctId);
                IList<string> accountIds = new List<string>(accounts.Count);
                foreach (DISSecurityAccount account in accounts)
                {
                    accountIds.Add(account.AccountDescriptor.AccountId);
                }
                return (accountIds);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="accountType"></param>
        /// <returns></returns>
        public IList<IDMSSecurityAccount> GetAccountDetails(DMSSecurityAccountType accountType)
        {
            lock (m_lock)
            {
                resetCredentialsIf();
                // Wraps each server account with DMSSecurityAccount.Create, keeping the server's
                // order.
                IList<DISSecurityAccount> accounts = m_JobClient.GetAccounts(accountType);
                IList<IDMSSecurityAccount> accountDetails = new List<IDMSSecurityAccount>(accounts.Count);
                foreach (DISSecurityAccount account in accounts)
                {
                    accountDetails.Add(DMSSecurityAccount.Create(account));
                }
                return (accountDetails);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        public IList<IDMSSecurityAccount> GetAccountDetails()
        {
            // Collects users first and then groups, refreshing credentials before each of the two
            // server calls.
            lock (m_lock)
            {
                resetCredentialsIf();
                IList<DISSecurityAccount> users = m_JobClient.GetAccounts(DISSecurityAccountType.DIS_SECURITY_USER);
                IList<IDMSSecurityAccount> accountDetails = new List<IDMSSecurityAccount>(users.Count);

                foreach (DISSecurityAccount account in users)
                {
                    accountDetails.Add(DMSSecurityAccount.Create(account));
                }
                resetCredentialsIf();
                IList<DISSecurityAccount> groups = m_JobClient.GetAccounts(DISSecurityAccountType.DIS_SECURITY_GROUP);
                foreach (DISSecurityAccount account in groups)
                {
                    accountDetails.Add(DMSSecurityAccount.Create(account));
                }
                return (accountDetails);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="descriptor"></param>
        public IDMSSecurityAccount GetAccountDetails(IDMSSecurityAccountDescriptor descriptor)
        {
            lock (m_lock)
            {
                resetCredentialsIf();
                IList<DISSecurityAccount> accounts = m_JobClient.GetAccounts(descriptor.Type, descriptor.AccountId);
                // Returns the first account the server reports for the descriptor; an empty result
                // makes accounts[0] throw ArgumentOutOfRangeException.
                return (DMSSecurityAccount.Create(accounts[0]));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="account"></param>
        public void DeleteAccount(IDMSSecurityAccountDescriptor account)
        {
            lock (m_lock)
            {
                resetCredentialsIf();
                // Passes the descriptor's type and id to the server under the lock.
                m_JobClient.DeleteAccount(account.Type, account.AccountId);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="accounts"></param>
        /// <param name="permElems"></param>
        public void SetPermissions(IDMSSecurityAccountDescriptor accounts, IList<IDMSCmdPermissionElement> permElems)
        {
            // Copies the descriptor and each permission element into the client's types. A null
            // permElems leaves Permissions unset on the account sent to the server.
            lock (m_lock)
            {
                DISSecurityAccount account = new DISSecurityAccount();
                DISSecurityAccountDescriptor accountDescriptor = new DISSecurityAccountDescriptor();
                accountDescriptor.AccountId = accounts.AccountId;
                accountDescriptor.Type = accounts.Type;
                account.AccountDescriptor = accountDescriptor;

                if (permElems != null)
                {
                    IList<DISCmdPermissionElement> disCmdPermElems = new List<DISCmdPermissionElement>();

                    foreach (IDMSCmdPermissionElement permElem in permElems)
                    {
                        DISCmdPermissionElement disCmdPermElem = new DISCmdPermissionElement();
                        disCmdPermElem.AccessValue = permElem.AccessValue;
                        disCmdPermElem.Description = permElem.Description;
                        disCmdPermElem.PermissionBit = permElem.PermissionBit;
                        disCmdPermElems.Add(disCmdPermElem);
                    }

                    account.Permissions = disCmdPermElems;
                }

                resetCredentialsIf();
                m_JobClient.SetPermissions(account);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="entity"></param>
        public IDMSSecurityACList GetACL(IDMSObjectDefinition entity)
        {
            lock (m_lock)
            {
                resetCredentialsIf();
                // Queries by the object definition's type and name and wraps the server's list.
                return (DMSSecurityACList.Create(m_JobClient.GetACL(entity.Type, entity.Name)));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="entity"></param>
        public IDMSSecurityACList GetACL(IDMSEntity entity)
        {
            lock (m_lock)
            {
                // Delegates with the entity's container type and path; the inner overload takes
                // the re-entrant lock again.
                return GetACL(entity.ContainerType, entity.Path);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strContainerType"></param>
        /// <param name="strPath"></param>
        public IDMSSecurityACList GetACL(string strContainerType, string strPath)
        {
            lock (m_lock)
            {
                DISJobType jobType = (DISJobType)(-1);
                DMSCommon.TryToDISJobType(strContainerType, ref jobType);
                resetCredentialsIf();
                return (DMSSecurityACList.Create(m_JobClient.GetACL(jobType, strPath)));
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="acls"></param>
        public void SetACL(IDMSSecurityACList acls)
        {
            // Copies the owner id, object definition and each element's account id and permission
            // into the client's types. A null element list leaves ACElements unset on what is
            // sent.
            lock (m_lock)
            {
                DISSecurityACList disAcls = new DISSecurityACList();
                disAcls.Owner = acls.Owner.AccountId;
                DISObjectDefinition disObjectDefinition = new DISObjectDefinition();
                disObjectDefinition.Name = acls.ObjectDefinition.Name;
                disObjectDefinition.Type = acls.ObjectDefinition.Type;
                disAcls.ObjectDefinition = disObjectDefinition;
                if (acls.ACElements != null)
                {
                    List<DISSecurityACElement> elements = new List<DISSecurityACElement>();
                    foreach (IDMSSecurityACElement el in acls.ACElements)
                    {
                        DISSecurityACElement element = new DISSecurityACElement();
                        element.AccountId = el.AccountDescriptor.AccountId;
                        element.Permission = el.Permission;
                        elements.Add(element);
                    }
                    disAcls.ACElements = elements;
                }

                resetCredentialsIf();
                m_JobClient.SetACL(disAcls);
            }
        }
        #region private methods

        /// <summary>
        /// Passed to GetJobLog as its callback; it refreshes credentials when the token flag is set
        /// and returns 0.
        /// </summary>
        private int GetJobLogCallback(IntPtr cbData)
        {
            resetCredentialsIf();
            return (0);
        }

        #region IDisposable implementation
        /// <summary>
        /// 
        /// </summary>
        public void Dispose()
        {
            // Dispose of the history
            foreach (IDMSRunHistory history in _history)
            {
                // Every history in _history is disposed, including those a caller still holds from
                // GetRunHistory, since that method returns this same list.
                history.Dispose();
            }

            // Releases the job client, the authentication server and the options subscription;
            // afterwards m_JobClient is null.
            DisposeImp(true);
            GC.SuppressFinalize(this);
        }

        #endregion //IDisposable implementation

        #region overridable methods
        /// <summary>
        /// 
        /// </summary>
        /// <param name="strContainerType"></param>
        /// <param name="strDisPath"></param>
        /// <param name="strLocalFileName"></param>
        protected void DownloadJobFileImp(string strContainerType, string strDisPath, string strLocalFileName)
        {
            // Unmapped container types throw InvalidOperationException before any server call;
            // otherwise the file is fetched to the local path after credentials are refreshed.
            DISJobType type = (DISJobType)(-1);
            if (DMSCommon.TryToDISJobType(strContainerType, ref type))
            {
                resetCredentialsIf();
                m_JobClient.GetJobFile(strDisPath, type, strLocalFileName);
            }
            else
            {
                throw new InvalidOperationException("Invalid ContainerType");
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strContainerType"></param>
        /// <param name="strDisPath"></param>
        /// <param name="strLocalFileName"></param>
        /// <param name="copyAndReplace"></param>
        protected void UploadJobFileImp(string strContainerType, string strDisPath, string strLocalFileName, bool copyAndReplace)
        {
            // Posts the local file to the server path, passing copyAndReplace through to PostJob;
            // unmapped types throw as in the download.
            DISJobType type = (DISJobType)(-1);
            if (DMSCommon.TryToDISJobType(strContainerType, ref type))
            {
                resetCredentialsIf();
                m_JobClient.PostJob(strDisPath, strLocalFileName, type, copyAndReplace);
            }
            else
            {
                throw new InvalidOperationException("Invalid ContainerType");
            }
        }

        /// <summary>
        /// Depth-first: the container's files are added, then each folder's children are fetched
        /// through GetJobInfoEntityListContainer and walked in turn. Only files end up in the list;
        /// folders are not added.
        /// </summary>
        private void RecurseEntities(IJobInfoEntityListContainer jobs, IList<IDMSEntity> entities)
        {
            if (jobs != null)
            {
                foreach (IDMSEntity entity in jobs.FileEntities)
                {
                    entities.Add(entity);
                }
                foreach (IDMSEntity entity in jobs.FolderEntities)
                {
                    // Reassigning jobs does not affect the running foreach, which already holds
                    // its enumerator over the original FolderEntities.
                    jobs = GetJobInfoEntityListContainer(entity);
                    RecurseEntities(jobs, entities);
                }
            }
        }

        /// <summary>
        /// Before attempting to delete a directory, the
        /// files it contains must first be deleted. This method gets all the files contained
        /// within a specified directory entity.
        /// </summary>
        protected IList<IDMSEntity> GetCurrentFileEntitiesList(IDMSEntity jobEntity)
        {
            IList<IDMSEntity> arrEntities = new List<IDMSEntity>();

            // A folder entity is expanded into all files beneath it; any other entity is returned
            // alone in a one-item list.
            if (DMSCommon.IsJobServiceFolderEntity(jobEntity))
            {
                IJobInfoEntityListContainer jobs = GetJobInfoEntityChildren(jobEntity);
                RecurseEntities(jobs, arrEntities);
            }
            else
            {
                arrEntities.Add(jobEntity);
            }

            return (arrEntities);
        }

        #endregion //overridable methods

        #region virtual methods
        /// <summary>
        /// 
        /// </summary>
        /// <param name="strContainerType"></param>
        /// <param name="strDisPath"></param>
        protected virtual void DeleteImp(string strContainerType, string strDisPath)
        {
            // Unmapped container types throw InvalidOperationException before any server call; the
            // job cache is not updated here.
            DISJobType type = (DISJobType)(-1);
            if (DMSCommon.TryToDISJobType(strContainerType, ref type))
            {
                resetCredentialsIf();
                m_JobClient.DeleteJob(strDisPath, type);
            }
            else
            {
                throw new InvalidOperationException("Invalid ContainerType");
            }
        }

        public bool IsWsdlSupported
        {
            get
            {
                // False before a connect; otherwise true for version 9 with minor 2 or above, or
                // any major above 9. For example 9.1 gives false, 9.2 and 10.0 give true.
                return (
                            (m_DISServerVersionInfo != null)
                            && ((m_DISServerVersionInfo.Major > 9)
                            || ((m_DISServerVersionInfo.Major == 9)
                            && !(m_DISServerVersionInfo.Minor < 2)))
                       );
            }
        }


        /// <summary>
        /// Fetches the job paths for the type. When a WSDL type exists for it and the server
        /// supports WSDL, the WSDL paths are fetched as well. A job is marked IsWsdlCreated when
        /// its raw path string occurs in the WSDL list.
        /// </summary>
        private IList<DMSJobFileInfo> GetConvertedPathsObjectList(DISJobType type)
        {
            IList<string> arrPaths = null;
            IList<string> arrPathsWsdl  = null;
            IList<DMSJobFileInfo> convertedPaths = null;


            resetCredentialsIf();
            m_JobClient.GetJobList(type, ref arrPaths);

            DISJobType wsdlType;
            if (DMSCommon.tryToWsdlType(type, out wsdlType) && IsWsdlSupported)
            {
                resetCredentialsIf();
                m_JobClient.GetJobList(wsdlType, ref arrPathsWsdl);
            }
            // arrPaths must have been filled by GetJobList; its count sizes the result.
            convertedPaths = new List<DMSJobFileInfo>(arrPaths.Count);
            foreach (string entry in arrPaths)
            {
                DMSJobFileInfo dmInfo = new DMSJobFileInfo();
                dmInfo.Path = Objects.DMSCommon.ConvertForwardSlashToBackSlash(entry);
                bool isWsdlResolved = false;
                if (arrPathsWsdl != null)
                {
                    // The comparison uses the raw server strings, before the slash conversion
                    // above is applied to the stored path.
                    isWsdlResolved = arrPathsWsdl.Contains(entry);
                }
                dmInfo.IsWsdlCreated = isWsdlResolved;
                convertedPaths.Add(dmInfo);
            }

            return (convertedPaths);
        }

        /// <summary>
        /// Get entities based on DISJoBType
        /// </summary>
        /// <param name="type">Job type</param>
        /// <returns></returns>
        protected IList<IDMSEntity> GetDmsEntities(DISJobType type)
        {

            // Maps the type to a container type, then turns each path into an entity in one of
            // three ways depending on the type.
            IList<IDMSEntity> arrEntities = new List<IDMSEntity>();
            IList<DMSJobFileInfo> convertedPaths = GetConvertedPathsObjectList(type);
            string strContainerType = FendeVel.Unity.IntegrationServers.Objects.DMSCommon.ToContainerType(type);

            // Runnable container types and saved DSN connections become file entities that carry
            // the WSDL flag.
            if (DMSCommon.IsRunnableContainerType(strContainerType) || type == DISJobType.DIS_JOB_TYPE_ENT_DSN_SAVECONNNECT)
            {
                foreach (DMSJobFileInfo entry in convertedPaths)
                {
                    IDMSEntity entity = DMSCommon.CreateFileEntity(_container, m_strId, entry.Path, strContainerType, entry.IsWsdlCreated);
                    arrEntities.Add(entity);
                }
            }
            else if (type == DISJobType.DIS_JOB_TYPE_ENT_DSN_CONNECT)
            {
                string strSavedConnName = null;
                // The saved connection list is fetched so each DSN connection can be matched
                // against it.
                IList<DMSJobFileInfo> savedConnectionList = GetConvertedPathsObjectList(DISJobType.DIS_JOB_TYPE_ENT_DSN_SAVECONNNECT);
                foreach (DMSJobFileInfo entry in convertedPaths)
                {
                    string strDsnConnect = entry.Path;
                    // Null when no saved connection with the matching name exists; the connection
                    // entity is still created.
                    strSavedConnName = GetMatchingSavedConnection(strDsnConnect, savedConnectionList);
                    IDMSEntity entity = DMSCommon.CreateConnectionFileEntity(_container, m_strId, strDsnConnect, strContainerType, strSavedConnName);
                    arrEntities.Add(entity);
                }
            }
            else
            {
                // Any other type is logged and yields an empty list, not an exception.
                log.Debug("Unsupported DISJobType = " + type);
            }

            return (arrEntities);
        }

        /// <summary>
        /// 
        /// </summary>
        protected virtual void InitializeImp(string strServer, int iPort, int? iTimeout, int? iRtTimeout)
        {
            // Initialization is one-shot: a second call throws, so changing server or port needs a
            // new instance.
            if (IsInitialized)
                throw new InvalidOperationException("Can't call Initialize on initialized object.");

            // The job client is initialized first; if that throws, m_iRtTimeout and the Garretra
            // flag keep their previous values.
            InitializeImp(m_JobClient, strServer, iPort, iTimeout);
            // A null real-time timeout keeps the current value, which starts as the client
            // library's default.
            if (iRtTimeout.HasValue)
                m_iRtTimeout = iRtTimeout.Value;

            // The Garretra environment flag is read from user settings on each initialize and on
            // every options change.
            UpdateGarretraEnv();
        }

        private IAuthenticationServerService CreateDMAuthServerService()
        {
            IServerVersionInfoEx versionInfo = GetServerVersion();

            // Unsecured connections get no authentication server, so m_AuthServer stays null and
            // owner ids are blanked in GetLoadedDataServices.
            if (!versionInfo.IsSecured)
            {
                return (null);
            }

            string strAuthSrvConnStr = versionInfo.AuthServerConnectionString;

            // Get a security server object
            IAuthenticationServerService service = (IAuthenticationServerService)_container.Resolve(typeof(IAuthenticationServerService));

            string strUserId;
            string strPassword;

            // With the token flag set, platform credentials are used for the authentication
            // server; otherwise the job client's current user and password, as set by ConnectImp
            // just before.
            if (RequiresGARRETRAToken)
            {
                string strTemp;
                FendeVel.Unity.DotNetBaseCpp.PlatformIdentity.GetCredentials(RequiresGARRETRAToken, Domain, out strUserId, out strPassword, out strTemp);
            }
            else
            {
                IDmsInitializeInfo initInfo;
                // GetInitializeInfo takes m_lock again on the same thread, which the re-entrant
                // lock allows.
                GetInitializeInfo(out initInfo);
                strUserId = initInfo.DmsCredentialsInfo.User;
                strPassword = initInfo.DmsCredentialsInfo.Password;
            }

            string strMessage = null;
            // A failed connect throws Exception with the service's message. It propagates out of
            // ConnectImp after the version info and connection details were already updated, and
            // the Connect overloads turn it into a false return.
            if (!service.Connect(strAuthSrvConnStr, strUserId, strPassword, out strMessage))
            {
                throw new Exception(strMessage);
            }

            return (service);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strUserName"></param>
        /// <param name="strPassword"></param>
        protected virtual void SetCredentialsImp(string strUserName, string strPassword)
        {
            // Replaces the job client's credentials without touching Domain or the token flag.
            m_JobClient.SetCredentials(strUserName, strPassword);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="bDispose"></param>
        protected virtual void DisposeImp(bool bDispose)
        {
            // The non-short-circuit & evaluates both operands; with bDispose false, or after an
            // earlier dispose has nulled m_JobClient, nothing happens.
            if ((m_JobClient != null) & bDispose)
            {
                try
                {
                    this._container = null;

                    // The field is nulled before Dispose so a repeated or re-entrant dispose sees
                    // null and stops at the check above.
                    IDisJobCommClient temp = m_JobClient;
                    m_JobClient = null;
                    temp.Dispose();
                    IDisposable authServer = m_AuthServer;
                    m_AuthServer = null;
                    if (authServer != null)
                    {
                        log.Debug("Before m_AuthServer.Dispose");
                        authServer.Dispose();
                        log.Debug("After m_AuthServer.Dispose");
                        authServer = null;
                    }
                }
                finally
                {
                    // The finally block unsubscribes from option changes even when disposing the
                    // client or authentication server throws.
                    if (this._aggregator != null)
                    {
                        _aggregator.GetEvent<OptionChangedEvent>().Unsubscribe(HandleOptionsChanged);
                        this._aggregator = null;
                    }
                }
            }
        }
        #endregion //virtual methods

        /// <summary>
        /// Check initialization.
        /// </summary>
        protected void AssertIsInitialized()
        {
            // Prefers the job client's own initialization error message, so callers see why
            // initialization failed rather than the generic text.
            if (!IsInitialized)
            {
                string strMessage = m_JobClient.InitErrorMsg;
                if (strMessage == null)
                    strMessage = "Object NOT initialized";

                throw new InvalidOperationException(strMessage);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="versionInfo"></param>
        /// <returns></returns>
        public bool IsSupportedServerVerion(IServerVersionInfo versionInfo)
        {
            // Delegates to the numeric overload with the version's major and minor parts.
            return IsSupportedServerVerion(versionInfo.Major, versionInfo.Minor);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="major"></param>
        /// <param name="minor"></param>
        /// <returns></returns>
        public bool IsSupportedServerVerion(int major, int minor)
        {
            // Supported means 9.2 or later: 9.2 and 11.0 pass, 9.1 and 8.5 fail.
            return ((major == 9 && minor >= 2) || (major > 9));
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="requiresGarretraToken"></param>
        /// <param name="domain"></param>
        /// <param name="userId"></param>
        /// <param name="password"></param>
        /// <param name="bSecured"></param>
        /// <exception cref="DISClientException"></exception>
        /// <exception cref="Exception"></exception>
        protected void ConnectImp(bool requiresGarretraToken, string domain, string userId, string password, bool bSecured)
        {
            // Stores the domain and token flag first, because resetCredentials and
            // CreateDMAuthServerService read them. Credentials are set before GetServerVersion,
            // the first server round trip here.
            AssertIsInitialized();

            Domain = domain;
            RequiresGARRETRAToken = requiresGarretraToken;

            m_JobClient.SetCredentials(userId, password);

            // Save the version informtaion for later use
            DISServerVersionInfo versionInfo = m_JobClient.GetServerVersion();
            // The version info is replaced on every connect, and IsSecured is set before
            // CreateDMAuthServerService reads it.
            m_DISServerVersionInfo = new DISServerVersionInfoAdapter(versionInfo);
            m_DISServerVersionInfo.IsSecured = bSecured;

            // An unsupported version still counts as connected; only the connection-details text
            // changes.
            if (IsSupportedServerVerion(m_DISServerVersionInfo))
            {
                m_strConectionDetails = Props.Resources.DMSConnectedSuccessfully;
            }
            else
            {
                m_strConectionDetails = string.Format(Props.Resources.DMSUnsupportServerVersionErrorText, versionInfo.FullVersion);
            }

            m_AuthServer = CreateDMAuthServerService();
        }


        /// <summary>
        /// Update the job list in the cache
        /// </summary>
        /// <param name="strContainerType"></param>
        /// <returns>true the update is invalidated by this call, false it was not</returns>
        protected bool UpdateJobList(string strContainerType)
        {
            // Returns whether a command exists for the container type, not whether a reload
            // happened. A stale command is executed and then marked fresh; if Execute throws,
            // IsStale stays true and the next call retries.
            GetJobListCommand cmd = null;
            bool ok = m_collGetJobListCommands.TryGetValue(strContainerType, out cmd);
            if (ok)
            {
                if (cmd.IsStale)
                {
                    cmd.Execute();
                    cmd.IsStale = false;
                }
            }
            return (ok);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        protected IJobInfoEntityListContainer GetJobInfoEntityChildren(IDMSEntity entity)
        {
            // A null entity, or a non-required entity with an empty path, gives an empty
            // container.
            IJobInfoEntityListContainer container = new JobInfoEntityListContainer(null);

            // Required folders have an empty path, which asks for the container's top-level items.
            if (entity != null && (!String.IsNullOrEmpty(entity.Path) || DMSCommon.IsRequiredFolderEntity(entity)))
            {
                if (UpdateJobList(entity.ContainerType))
                {
                    // Children are the cache entries whose ParentPath equals this fully qualified
                    // path.
                    string strFullyQualPath = DmsPathInfoNode.ToFullyQualifiedPath(entity.ContainerType, entity.Path);

                    // These queries read the live cache dictionary lazily, when the caller
                    // enumerates them, so they see the cache as it is at that time rather than
                    // when this method ran.
                    var jobsContainedInDir =
                        from jd in m_collGetJobListCommands[entity.ContainerType].JobDataColl.Values
                        where jd.ParentPath == strFullyQualPath
                        select jd;

                    // entities lists folders first and then files, each group ordered by path;
                    // entitiesSortedDirsFirst holds only non-folders ordered by path; dirEntities
                    // holds only folders ordered by path.
                    var entities =
                        from jd in jobsContainedInDir.OrderByDescending(jd => jd.IsFolder).ThenBy(jd => jd.Path)
                        select jd.Entity;

                    var entitiesSortedDirsFirst =
                        from jd in jobsContainedInDir.OrderBy(jd => jd.Path)
                        where !jd.IsFolder
                        select jd.Entity;

                    var dirEntities =
                        from jd in jobsContainedInDir.OrderBy(jd => jd.Path)
                        where jd.IsFolder
                        select jd.Entity;

                    container = new JobInfoEntityListContainer(entities, entitiesSortedDirsFirst, dirEntities);
                }
                else
                {
                    string strMsg = string.Format(Props.Resources.DmsKeyNotFoundInDictionary,entity.ID, "m_collGetJobListCommandsKeyedNodes");
                    log.Debug(strMsg);
                }
            }

            return (container);
        }

        /// <summary>
        /// The option names are ignored; the timeouts and the Garretra flag are all read again from
        /// settings on any option change.
        /// </summary>
        private void HandleOptionsChanged(IList<string> options)
        {
            if (IsInitialized)
            {
                // A disabled timeout setting passes 0, as in Initialize(strServer, iPort).
                int iTimeout = 0;
                if (Props.Settings.Default.IsOperationTimeout)
                    iTimeout = Props.Settings.Default.IntervalOperationTimeout;

                SetTimeout(iTimeout);
                
                int iRtTimeout = 0;
                if (Props.Settings.Default.IsRTTimeout)
                    iRtTimeout = Props.Settings.Default.IntervalRTTimeout;

                SetRtTimeout(iRtTimeout);

                UpdateGarretraEnv();
            }
            else
            {
                // Before initialization nothing is applied; the settings take effect through
                // Initialize instead.
                log.Debug("Object not initialized. Error msg: " + m_JobClient.InitErrorMsg);
            }
        }

        private static void ParseName(string strName, IDMSRunHistory history)
        {
            // Name gets the display form of the server name and Path the back-slash form that
            // GetRunHistory(entity) compares against entity paths.
            history.Name = FendeVel.Unity.IntegrationServers.Objects.DMSCommon.FullDmsNameToFileDisplayName(strName);
            history.Path = FendeVel.Unity.IntegrationServers.Objects.DMSCommon.ConvertForwardSlashToBackSlash(strName);
        }

        private static void ParseJobID(string strJobId, IDMSRunHistory history)
        {
            // Splits on ':' and takes the second part as RequestId and the third as Owner; for
            // example "a:b:c" gives "b" and "c", "a:b" gives "b" and an empty owner, and "a" gives
            // two empty strings.
            string[] strComponentNames = strJobId.Split(':');
            history.RequestId = (strComponentNames.Length > 1 ? strComponentNames[1] : String.Empty);
            history.Owner = (strComponentNames.Length > 2 ? strComponentNames[2] : String.Empty);
        }

        private string GetMatchingSavedConnection(string strDsnConnection, IList<DMSJobFileInfo> savedConnections)
        {
            string strSavedConnName = null;
            if (savedConnections != null)
            {
                IEnumerable<DMSJobFileInfo> records = null;
                string SAVEDCONN_EXTENSION = FendeVel.Unity.IntegrationServers.Objects.DmsConstants.DSNSavedConnectionExtension;
                // The expected saved-connection name is the DSN connection path with its extension
                // swapped for the saved-connection extension.
                string strNeededSavedConnName = Path.ChangeExtension(strDsnConnection, SAVEDCONN_EXTENSION);
                records = savedConnections.Where(delegate(DMSJobFileInfo path)
                {
                    // Compared ignoring case against each saved connection's converted path.
                    return path.Path.Equals(strNeededSavedConnName, StringComparison.CurrentCultureIgnoreCase);
                });
                if (records != null)
                {
                    int iCount = records.Count();
                    if (iCount > 0)
                    {
                        // Returns the expected name built here, not the stored path; a match found
                        // more than once is logged and still used.
                        strSavedConnName = strNeededSavedConnName;

                        if (iCount > 1)
                        {
                            log.Debug("GetSavedConnection: Found more than expected saved connection file names. iCount=" + iCount);
                        }
                    }
                }
            }

            return (strSavedConnName);
        }


        private List<IDMSRunHistory> GetAllRunHistory()
        {
            // Reloads when nothing is cached or the mode is ALWAYS; in ONCE mode the first loaded
            // list is reused until the setter clears it.
            if ((m_runHistories == null) || (JobHistoryUpdateActionType == DMServerDataUpdateAction.ALWAYS))
            {
                resetCredentialsIf();
                // Returns the number of statuses, which are then read one by one with
                // GetJobStatusItem(i); those reads must follow this call with no other status
                // query between them.
                int iCount = m_JobClient.GetJobStatuses(null);
                List<IDMSRunHistory> runHistories = new List<IDMSRunHistory>(iCount);
                for (int i = 0; i < iCount; ++i)
                {
                    DISGetJobStatusItemRsp jobStatusItem = m_JobClient.GetJobStatusItem(i);
                    // A new history object is resolved for every item, so a reload yields new
                    // objects each time; this is why GetRunHistory matches entries by ID instead
                    // of by reference.
                    IDMSRunHistory history = _container.Resolve<IDMSRunHistory>();
                    history.JobId = jobStatusItem.JobId;
                    history.SvcID = this.ID;
                    ParseJobID(jobStatusItem.JobId, history);
                    ParseName(jobStatusItem.Name, history);
                    // Start and end times arrive as seconds since 1970 and are stored as UTC
                    // through SecsSince1970ToDateTime.
                    history.SetStartTimeUtc(DMSCommon.SecsSince1970ToDateTime(jobStatusItem.StartTime));
                    history.SetEndTimeUtc(DMSCommon.SecsSince1970ToDateTime(jobStatusItem.EndTime));
                    history.RunState = DMSCommon.ToDmsJobExecution(jobStatusItem.Code);
                    history.ContainerType = DMSCommon.ToContainerType(jobStatusItem.JobType);
                    string strType = null;
                    DMSCommon.TryToJobType(jobStatusItem.Name, history.ContainerType, out strType);
                    history.Type = strType;
                    history.ServerName = Name;
                    history.ObjectType = FendeVel.Unity.Repository.Types.getTypeForExtension(FendeVel.Unity.Repository.CommonFuncs.GetExtensionFromFullPath(jobStatusItem.Name));
                    history.HasState = jobStatusItem.HasState;
                    runHistories.Add(history);
                }
                // The new list replaces the cache as a whole.
                m_runHistories = runHistories;
            }

            return (m_runHistories);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="strJobPath"></param>
        /// <returns></returns>
        private List<IDMSRunHistory> GetRunHistory(string strJobPath)
        {
            List<IDMSRunHistory> rhl = null;
            // In reload mode only the statuses for this path are queried, and m_runHistories is
            // left unchanged.
            if ((m_runHistories == null) || (JobHistoryUpdateActionType == DMServerDataUpdateAction.ALWAYS))
            {
                resetCredentialsIf();
                int iCount = m_JobClient.GetJobStatuses(null, strJobPath);
                rhl = new List<IDMSRunHistory>();
                for (int i = 0; i < iCount; ++i)
                {
                    DISGetJobStatusItemRsp jobStatusItem = m_JobClient.GetJobStatusItem(i);
                    IDMSRunHistory history = _container.Resolve<IDMSRunHistory>();
                    history.JobId = jobStatusItem.JobId;
                    history.SvcID = this.ID;
                    ParseJobID(jobStatusItem.JobId, history);
                    ParseName(jobStatusItem.Name, history);
                    history.SetStartTimeUtc(DMSCommon.SecsSince1970ToDateTime(jobStatusItem.StartTime));
                    history.SetEndTimeUtc(DMSCommon.SecsSince1970ToDateTime(jobStatusItem.EndTime));
                    history.RunState = DMSCommon.ToDmsJobExecution(jobStatusItem.Code);
                    history.ContainerType = DMSCommon.ToContainerType(jobStatusItem.JobType);
                    string strType = null;
                    DMSCommon.TryToJobType(jobStatusItem.Name, history.ContainerType, out strType);
                    history.Type = strType;
                    history.ServerName = Name;
                    history.ObjectType = FendeVel.Unity.Repository.Types.getTypeForExtension(FendeVel.Unity.Repository.CommonFuncs.GetExtensionFromFullPath(jobStatusItem.Name));
                    history.HasState = jobStatusItem.HasState;
                    rhl.Add(history);
                }
            }
            else
            {
                // In ONCE mode the cache is filtered by exact path equality, which is
                // case-sensitive, unlike the entity-based filters.
                rhl = m_runHistories.Where(h => h.Path == strJobPath).ToList();
            }

            return (rhl);
        }

        public IDMSRunHistory RefreshRunHistory(IDMSRunHistory history)
        {
            // In reload mode all statuses are scanned, and the passed object is updated in place
            // when server name, job id and start time all match. It is returned then, and returned
            // unchanged when nothing matches.
            if ((m_runHistories == null) || (JobHistoryUpdateActionType == DMServerDataUpdateAction.ALWAYS))
            {
                resetCredentialsIf();
                int iCount = m_JobClient.GetJobStatuses(null);
                for (int i = 0; i < iCount; ++i)
                {
                    DISGetJobStatusItemRsp jobStatusItem = m_JobClient.GetJobStatusItem(i);
                    if (history.ServerName == this.Name && history.JobId == jobStatusItem.JobId && history.StartTimeUtc == DMSCommon.SecsSince1970ToDateTime(jobStatusItem.StartTime))
                    {
                        history.SvcID = this.ID;
                        history.SetEndTimeUtc(DMSCommon.SecsSince1970ToDateTime(jobStatusItem.EndTime));
                        history.RunState = DMSCommon.ToDmsJobExecution(jobStatusItem.Code);
                        history.HasState = jobStatusItem.HasState;
                        return history;
                    }
                }
            }
            else
            {
                // In ONCE mode the cached object with the same server name, job id and start time
                // is returned in place of the argument; without a match the argument comes back as
                // it is.
                IDMSRunHistory useHistory = m_runHistories.Where(h => { return (h.ServerName == history.ServerName && h.JobId == history.JobId && h.StartTimeUtc == history.StartTimeUtc); }).FirstOrDefault();
                if (useHistory != null)
                    history = useHistory;
            }
            return (history);
        }

        private IDMSEntity CreateRequiredFolderEntity(string strName, string strType, string strContainerType)
        {
            // Path is empty, which GetJobInfoEntityChildren accepts for required folders as the
            // request for top-level items.
            IDMSEntity dmsEntity = new DMSEntity(_container)
            {
                SvcID = this.ID,
                Name = strName,
                Path = String.Empty,
                Type = strType,
                ContainerType = strContainerType
            };

            return (dmsEntity);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="disClient"></param>
        /// <param name="strServer"></param>
        /// <param name="iPort"></param>
        /// <param name="iTimeout"></param>
        private static void InitializeImp(IDisCommClient disClient, string strServer, int iPort, int? iTimeout)
        {
            // A null timeout uses the client's overload without a timeout; the callers in this
            // class pass ints, so they always take the first branch.
            if (iTimeout.HasValue)
            {
                disClient.Initialize(strServer, iPort, iTimeout.Value);
            }
            else
            {
                disClient.Initialize(strServer, iPort);
            }

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="histories"></param>
        /// <param name="bKill"></param>
        /// <param name="errorInfoColl"></param>
        private void TerminateJobs(IEnumerable<IDMSRunHistory> histories, bool bKill, out IEnumerable<IDmsItemErrorInfo<IDMSRunHistory>> errorInfoColl)
        {
            // Each history is tried on its own; a failure becomes a DmsItemErrorInfo with the
            // exception, so an empty errorInfoColl means every request was accepted.
            int iCount = 0;

            // Perform a job-kill request
            IList<IDmsItemErrorInfo<IDMSRunHistory>> itemErrorInfoColl = new List<IDmsItemErrorInfo<IDMSRunHistory>>();

            foreach (IDMSRunHistory history in histories)
            {
                try
                {
                    resetCredentialsIf();
                    m_JobClient.TerminateJob(history.JobId, bKill);
                    ++iCount;
                }
                catch (Exception ex)
                {
                    string strMsg = string.Format("Failed to Terminate job where jobId={0}, bKill={1}, Exception.Message={2}", history.JobId, bKill, ex.Message);
                    log.Debug(strMsg);
                    itemErrorInfoColl.Add(new DmsItemErrorInfo<IDMSRunHistory>(history, ex));
                }
            }

            errorInfoColl = itemErrorInfoColl;
        }

        private void InitializeGetJobListCommands()
        {
            // Clearing first lets this run again without Add throwing on duplicate keys.
            m_collGetJobListCommands.Clear();
            m_collGetJobListCommands.Add(FendeVel.Unity.IntegrationServers.Objects.DmsConstants.BatchContainerType, new GetBatchJobListCommand(this));
            m_collGetJobListCommands.Add(FendeVel.Unity.IntegrationServers.Objects.DmsConstants.ProfileContainerType, new GetProfileJobListCommand(this));
            m_collGetJobListCommands.Add(FendeVel.Unity.IntegrationServers.Objects.DmsConstants.RealTimeDataContainerType, new GetRealTimeDataJobListCommand(this));
            m_collGetJobListCommands.Add(FendeVel.Unity.IntegrationServers.Objects.DmsConstants.RealTimeProcessContainerType, new GetRealTimeProcessJobListCommand(this));
        }

        /// <summary>
        /// Per-container cache of the server's job paths, stored as JobData nodes keyed by node
        /// path. It starts stale; Execute rebuilds it from the server, and Add inserts a path
        /// together with its folders. Remove drops a node and prunes ancestor folders left without
        /// entries.
        /// </summary>
        private abstract class GetJobListCommand
        {
            /// <summary>
            /// Back reference used to reach the service's private members, such as _container,
            /// m_strId and GetConvertedPathsObjectList.
            /// </summary>
            private DataMgmtServerService m_jobService;
            private string m_strContainerType;
            private bool m_bIsStale;

            /// <summary>
            /// Maps each node path to its JobData; folders shared by several jobs appear once.
            /// </summary>
            private IDictionary<string, JobData> m_JobDataColl = new Dictionary<string, JobData>();

            public GetJobListCommand(DataMgmtServerService jobService, string strContainerType)
            {
                this.m_jobService = jobService;
                this.m_strContainerType = strContainerType;
                // Starting stale makes the first UpdateJobList call execute the command.
                IsStale = true;
            }

            public string ContainerType
            {
                get { return (m_strContainerType); }
            }

            public bool IsStale
            {
                get
                {
                    return (m_bIsStale);
                }
                set
                {
                    m_bIsStale = value;
                }
            }

            /// <summary>
            /// Returns false for an unmapped container type or an empty list, so Execute leaves the
            /// cache empty in both cases.
            /// </summary>
            protected bool GetList(out IList<DMSJobFileInfo> jobList)
            {
                jobList = null;
                DISJobType type = (DISJobType)(-1);
                bool trySucceeded = DMSCommon.TryToDISJobType(m_strContainerType, ref type);
                if (trySucceeded)
                {
                    jobList = JobService.GetConvertedPathsObjectList(type);
                    trySucceeded = (jobList.Count > 0);
                }
                return (trySucceeded);
            }

            /// <summary>
            /// Add a JobData to the JobData collection
            /// </summary>
            /// <param name="strPath">The full path of the DI Service object</param>
            /// <param name="bIsWSDLCreated"></param>
            public void Add(string strPath, bool bIsWSDLCreated)
            {
                // The first node's parent is the bare container type, which is never stored as a
                // key itself.
                string strParentPath = ContainerType;
                string strDisplayPath = String.Empty;

                // fully qualified path "Batch/SomeFolder1/SomeFolder2/AJobFile.ddf"
                string orgplath = strPath;
                // Splitting on the divider list breaks the path into folder names and the file
                // name.
                string[] pathComponents = strPath.Split(DMSCommon.PathDividerList);

                int i = 0;
                // A leading divider produces an empty first component, which is skipped so no
                // blank folder node is created.
                if (pathComponents.Length > 0 && pathComponents[0] == String.Empty)
                {
                    i = 1;
                }
                // For components ["F1", "job.ddf"] under container "Batch": the first step stores
                // folder Combine("Batch", "F1") with parent "Batch"; the second stores the file
                // under Combine("Batch", original path) with parent Combine("Batch", "F1").
                for (; i < pathComponents.Length; ++i)
                {
                    // "Batch", "Batch/SomeFolder1", "Batch/SomeFolder1/SomeFolder2", ...
                    string strNodePath = Path.Combine(strParentPath, pathComponents[i]);
                    //          "SomeFolder1", "SomeFolder1/SomeFolder2", ...
                    strDisplayPath = Path.Combine(strDisplayPath, pathComponents[i]);

                    // A node already present, such as a folder shared by two jobs, is not added
                    // again; only the parent path moves down.
                    if (!m_JobDataColl.ContainsKey(strNodePath))
                    {
                        bool isDir = true;
                        DMSEntity entity = null;

                        if (i == (pathComponents.Length - 1))
                        {
                            // "Batch", "SomeFolder1", "SomeFolder2", "AJobFile.ddf"
                            strNodePath = Path.Combine(ContainerType, orgplath);
                            isDir = false;
                            // The file entity keeps the original path string, while folders get
                            // the display path built so far.
                            entity = DMSCommon.CreateFileEntity(m_jobService._container, m_jobService.m_strId, orgplath, ContainerType, bIsWSDLCreated);
                        }
                        else
                        {
                            // "Batch", "Batch/SomeFolder1", "Batch/SomeFolder1/SomeFolder2"
                            entity = DMSCommon.CreateFolderEntity(m_jobService._container, m_jobService.m_strId, strDisplayPath, ContainerType);
                        }

                        //       "job1.ddf", "folder1\job1.ddf", "folder1\folder2\job1.ddf", ...
                        m_JobDataColl.Add(strNodePath, new JobData(strParentPath, strNodePath, entity, isDir));
                    }

                    // Next path up
                    // strParentPath="Batch", "Batch/SomeFolder1" ...
                    strParentPath = strNodePath;
                }
            }

            /*
             * This method is used when a job has been deleted.
             * We want to remove the job from our local cache.
             */
            public void Remove(string strPath)
            {
                // The key is built as Add builds file keys, from the container type and the full
                // path.
                string strNodePath = Path.Combine(ContainerType, strPath);

                JobData jobData;
                if (DMSCommon.TryPop(m_JobDataColl, strNodePath, out jobData))
                {
                    // If there are no more children of the parent after this
                    // ie none exist that have the same parent, then you have
                    // to remove the empty folder by iterating through this function
                    while (true)
                    {
                        // Pruning climbs upward: when no entry shares the removed node's
                        // ParentPath, that parent folder is popped and the loop repeats for its
                        // parent. For example, removing the only job in "F1" also removes the "F1"
                        // node.
                        var children =
                            from jd in m_JobDataColl.Values
                            where jd.ParentPath == jobData.ParentPath
                            orderby jd.IsFolder, jd.Path
                            select jd.Path;

                        if (children.Count() == 0)
                        {
                            // jobData is overwritten by TryPop here, so the parent path is kept
                            // first for the log line.
                            string strMissingPath = jobData.ParentPath;
                            // The loop ends at the container root, because the bare container type
                            // is never a key, so reaching it is logged as not in cache.
                            if (!DMSCommon.TryPop(m_JobDataColl, strMissingPath, out jobData))
                            {
                                log.Debug("Path=" + strMissingPath + " not in cache");
                                break;
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                else
                {
                    log.Debug("Path=" + strPath + " not in cache");
                }
            }

            /// <summary>
            /// Update the JobData cache
            /// </summary>
            public void Execute()
            {
                IList<DMSJobFileInfo> jobList = null;

                // Clearing before the fetch means a failed or empty fetch leaves an empty cache
                // rather than stale entries.
                m_JobDataColl.Clear();
                if (GetList(out jobList))
                {
                    // Paths pass through RemoveFunkyPaths before being added to the tree.
                    foreach (DMSJobFileInfo jobFileInfo in DmsPathInfoNode.RemoveFunkyPaths(jobList))
                    {
                        Add(jobFileInfo.Path, jobFileInfo.IsWsdlCreated);
                    }
                }
            }

            public IDictionary<string, JobData> JobDataColl
            {
                // Exposes the live dictionary; callers in the service query it directly under
                // m_lock.
                get { return (m_JobDataColl); }
            }

            protected DataMgmtServerService JobService
            {
                get { return (m_jobService); }
            }
        }

        private class GetBatchJobListCommand : GetJobListCommand
        {
            /// <summary>
            /// Subclasses only fix the container type; all behaviour comes from the base class.
            /// </summary>
            public GetBatchJobListCommand(DataMgmtServerService jobService)
                : base(jobService, FendeVel.Unity.IntegrationServers.Objects.DmsConstants.BatchContainerType)
            {
            }
        }

        private class GetProfileJobListCommand : GetJobListCommand
        {
            public GetProfileJobListCommand(DataMgmtServerService jobService)
                : base(jobService, FendeVel.Unity.IntegrationServers.Objects.DmsConstants.ProfileContainerType)
            {
            }
        }

        private class GetRealTimeDataJobListCommand : GetJobListCommand
        {
            public GetRealTimeDataJobListCommand(DataMgmtServerService jobService)
                : base(jobService, FendeVel.Unity.IntegrationServers.Objects.DmsConstants.RealTimeDataContainerType)
            {
            }
        }

        private class GetRealTimeProcessJobListCommand : GetJobListCommand
        {
            public GetRealTimeProcessJobListCommand(DataMgmtServerService jobService)
                : base(jobService, FendeVel.Unity.IntegrationServers.Objects.DmsConstants.RealTimeProcessContainerType)
            {
            }
        }

        private Dictionary<string, IDMSEntity> CreateRequiredFolders()
        {
            // One required folder per container type with the same keys as the job list commands;
            // the data-service and process folders get their own type strings.
            return new Dictionary<string, IDMSEntity>()
            {
                {FendeVel.Unity.IntegrationServers.Objects.DmsConstants.BatchContainerType,
                    CreateRequiredFolderEntity(Props.Resources.BatchFolderName, "DMSRequiredFolder", FendeVel.Unity.IntegrationServers.Objects.DmsConstants.BatchContainerType)},
                {FendeVel.Unity.IntegrationServers.Objects.DmsConstants.ProfileContainerType,
                    CreateRequiredFolderEntity(Props.Resources.ProfileFolderName, "DMSRequiredFolder", FendeVel.Unity.IntegrationServers.Objects.DmsConstants.ProfileContainerType)},
                {FendeVel.Unity.IntegrationServers.Objects.DmsConstants.RealTimeDataContainerType,
                    CreateRequiredFolderEntity(Props.Resources.RealTimeDataFolderName, "DMSRequiredDataServiceFolder", FendeVel.Unity.IntegrationServers.Objects.DmsConstants.RealTimeDataContainerType)},
                {FendeVel.Unity.IntegrationServers.Objects.DmsConstants.RealTimeProcessContainerType,
                   CreateRequiredFolderEntity(Props.Resources.RealTimeProcessFolderName, "DMSRequiredProcessServiceFolder", FendeVel.Unity.IntegrationServers.Objects.DmsConstants.RealTimeProcessContainerType)}
            };
        }

        #endregion //private methods
        private void SetJobListsToStale()
        {
            // The next UpdateJobList for each container type will run Execute again.
            foreach (GetJobListCommand getJobListCmd in m_collGetJobListCommands.Values)
            {
                getJobListCmd.IsStale = true;
            }
        }

        /// <summary>
        /// Section and key used by UpdateGarretraEnv to read the user setting, and the value that
        /// turns the mode on.
        /// </summary>
        public static string UICFG_ENVIRONMENT = "Environment";
        public static string UICFG_ISSASLICENSE = "SASDIS";
        public static string USE_GARRETRA_LICENSE = "1";

        private void UpdateGarretraEnv()
        {
            // Garretra mode is on only when the user setting equals the string "1"; any other
            // value, including none, turns it off.
            bool useGARRETRALicense = FendeVel.Unity.DotNetCurVer.DFCurVer.ReadUserSettings(UICFG_ENVIRONMENT, UICFG_ISSASLICENSE)==USE_GARRETRA_LICENSE;
            // The flag is applied to the job client only; real-time clients pick it up through
            // IsGarretraEnv when they are created.
            if (useGARRETRALicense)
                SetGarretraEnv();
            else
                UnsetGarretraEnv();
        }

        #endregion //IDataMgmtServerJobService Members
    }
}

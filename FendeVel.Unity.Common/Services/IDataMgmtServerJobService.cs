/*
 * Contract for a disposable client of a data management server that handles jobs, data services,
 * WSDLs, security accounts and access lists. Initialize overloads take the server address and
 * Connect overloads take credentials, and IsInitialized and IsConnected report each step. Events
 * let listeners learn of deletions, downloads, uploads, runs and shutdowns. Many operations come
 * in pairs that take either an entity object or a container type and path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Services
{
    public interface IDataMgmtServerJobService : IDisposable
    {
        /// <summary>
        /// Events named after the operations below, carrying the affected entity, run histories,
        /// credentials or plain EventArgs.
        /// </summary>
        event EventHandler<DMSEntityEventArgs> EntityDeleted;
        event EventHandler<DMSEntityEventArgs> EntityDownloaded;
        event EventHandler<DMSEntityEventArgs> WsdlDownloaded;
        event EventHandler<DMSGenerateWsdlEventArgs> WsdlsGenerated;
        event EventHandler<DMSEntityEventArgs> EntityUploaded;
        event EventHandler<DMSRunHistoryEventArgs> JobDataDeleted;
        event EventHandler<EventArgs> JobStopped;
        event EventHandler<EventArgs> JobTerminated;
        event EventHandler<EventArgs> DataServiceUnloaded;
        event EventHandler<EventArgs> DataServiceTerminated;
        event EventHandler<EventArgs> ServiceUninitialized;
        event EventHandler<DMSCredentialsEventArgs> CredentialsSet;
        event EventHandler<DMSEntityEventArgs> JobEntityRun;
        event EventHandler<DMSEntityEventArgs> ServiceEntityRun;
        /// <summary>
        /// Run history is read for an entity and job path; RefreshRunHistory near the end takes and
        /// returns a single history.
        /// </summary>
        List<IDMSRunHistory> GetRunHistory(IDMSEntity entity, string jobPath);
        /// <summary>
        /// Paired update-action and once-only flags for the job list and the job history; only the
        /// flags can be set.
        /// </summary>
        DMServerDataUpdateAction JobListUpdateActionType { get; }
        bool GetJobListOnceFromDMServer { get; set; }
        DMServerDataUpdateAction JobHistoryUpdateActionType { get; }
        bool GetJobHistoryOnceFromDMServer { get; set; }
        string Name { get; }
        /// <summary>
        /// Garretra environment state can be read and toggled with the two methods that follow.
        /// </summary>
        bool IsGarretraEnv { get; }
        void SetGarretraEnv();
        void UnsetGarretraEnv();
        IServerVersionInfoEx GetServerVersion();
        bool ValidServerVersion { get; set; }
        string ConnectionDetails();
        /// <summary>
        /// UnsecureConnect takes no credentials, unlike the Connect overloads below.
        /// </summary>
        bool UnsecureConnect();
        bool UnsecureConnect(out bool networkCommunicationError);
        bool IsConnected { get; }
        string InitErrorMsg { get; }
        string InitErrorDetail { get; }
        /// <summary>
        /// Credentials come as an info object, a user and password, or a domain with a token flag;
        /// each overload returns failure text through errorMessage, and the longer forms also flag
        /// network errors.
        /// </summary>
        bool Connect(IDmsCredentialsInfo credInfo, out string errorMessage);
        bool Connect(IDmsCredentialsInfo credInfo, out string errorMessage, out bool networkCommunicationError);
        bool Connect(string userId, string password, out string errorMessage);
        bool Connect(string userId, string password, out string errorMessage, out bool networkCommunicationError);
        bool Connect(bool requiresGarretraToken, string domain, string userId, string password, out string errorMessage);
        bool Connect(bool requiresGarretraToken, string domain, string userId, string password, out string errorMessage, out bool networkCommunicationError);
        string ID { get; }
        bool IsInitialized { get; }
        IList<IDMSEntity> GetRequiredFolders();
        int Timeout { get; }
        void GetInitializeInfo(out IDmsInitializeInfo info);
        /// <summary>
        /// Network info, or a server and port, optionally with a general and a real-time timeout;
        /// SetTimeout and SetRtTimeout change those later, Uninitialize is the counterpart, and
        /// InitErrorMsg and InitErrorDetail carry the error text.
        /// </summary>
        void Initialize(IDmsServerNetworkInfo networkInfo);
        void Initialize(string strServer, int iPort);
        void Initialize(string strServer, int iPort, int iTimeout, int iRtTimeout);
        void ForceRefreshOnNextGet();
        IEnumerable<IDMSEntity> GetDmsDnsConnectionEntities();
        /// <summary>
        /// WSDL generation works from a job entity or from a job name and container type;
        /// IsWsdlSupported tells whether the server offers it.
        /// </summary>
        IGenerateWsdlRsp GenerateWsdl(IDMSEntity jobEntity);
        IGenerateWsdlRsp GenerateWsdl(string strJobName, string strContainerType);
        IEnumerable<IDMSEntity> GetDmsDnsSavedConnectionEntities(bool bOdbc);
        /// <summary>
        /// Parent lookup reports success as a bool and hands the parent back through an out
        /// parameter.
        /// </summary>
        bool GetParentEntity(string entityId, out IDMSEntity parentEntity);
        bool GetParentEntity(IDMSEntity entity, out IDMSEntity parentEntity);
        IJobInfoEntityListContainer GetJobInfoEntityListContainer(IDMSEntity entity);
        /// <summary>
        /// Delete, Download and Upload each take an entity or a container type and path; only the
        /// path form of Upload returns an entity.
        /// </summary>
        void Delete(IDMSEntity jobEntity);
        void Delete(string strContainerType, string strDisPath);
        void Download(IDMSEntity jobEntity, string strLocalFileName);
        void DownloadWsdl(IDMSEntity jobEntity, string strLocalFileName);
        void Download(string strContainerType, string strDisPath, string strLocalFileName);
        void Upload(IDMSEntity jobEntity, string strLocalFileName, bool copyAndReplace);
        IDMSEntity Upload(string strContainerType, string strDisPath, string strLocalFileName, bool copyAndReplace);
        int DeleteJobData(IDMSEntity jobEntity);
        int DeleteJobData(IEnumerable<IDMSRunHistory> histories);
        /// <summary>
        /// Stopping and terminating jobs report per-history errors through an out collection.
        /// </summary>
        void StopJobs(IEnumerable<IDMSRunHistory> histories, out IEnumerable<IDmsItemErrorInfo<IDMSRunHistory>> errorInfoColl);
        void UnloadProcesses();
        void TerminateJobs(IEnumerable<IDMSRunHistory> histories, out IEnumerable<IDmsItemErrorInfo<IDMSRunHistory>> errorInfoColl);
        /// <summary>
        /// Archive and profile jobs return nothing, the real-time process service returns
        /// name-value pairs, and the real-time data service takes an input table and returns a
        /// result object.
        /// </summary>
        void RunArchJob(IDMSEntity jobEntity, bool bGenStats, IEnumerable<IDmsVariableNameValuePair> lstValue);
        void RunProfileJob(IDMSEntity jobEntity, bool bAppend, string strReportName, string strDescription, bool bGenerateStats, IEnumerable<IDmsVariableNameValuePair> lstValues);
        IEnumerable<IDmsVariableNameValuePair> RunRtProcessService(IDMSEntity jobEntity, IEnumerable<IDmsVariableNameValuePair> lstVarValues);
        /// <summary>
        /// Variable and column definitions come as separate in and out lists, asked for by entity
        /// or by path.
        /// </summary>
        void GetVariableNames(IDMSEntity jobEntity, out IEnumerable<string> inNames, out IEnumerable<string> outNames);
        void GetVariableNames(string strPath, string strType, out IEnumerable<string> inNames, out IEnumerable<string> outNames);
        void GetRTDataColDefs(IDMSEntity entity, out IList<IDmsFieldDefinition> inFieldDefinitions, out IList<IDmsFieldDefinition> outFieldDefinitions);
        void GetRTDataColVarDefs(IDMSEntity entity, out IList<IDmsFieldDefinition> inFieldDefinitions, out IList<IDmsFieldDefinition> outFieldDefinitions, out IList<string> inVariableNames, out IList<string> outVariableNames);
        void GetRTDataColDefs(string strPath, out IList<IDmsFieldDefinition> inFieldDefinitions, out IList<IDmsFieldDefinition> outFieldDefinitions);
        void GetRTDataColVarDefs(string strPath, out IList<IDmsFieldDefinition> inFieldDefinitions, out IList<IDmsFieldDefinition> outFieldDefinitions, out IList<string> inVariableNames, out IList<string> outVariableNames);
        IRunRtDataServiceResult RunRtDataService(IDMSEntity jobEntity, IEnumerable<IDmsVariableNameValuePair> lstVarValues, IDmsRtDataTable inData);
        /// <summary>
        /// Executing-job info is written to a file path or returned as a StreamReader, with
        /// optional info flags.
        /// </summary>
        void GetExecutingJobInfo(string strJobId, string strFilePath);
        void GetExecutingJobInfo(string strJobId, string strFilePath, int iInfoFlags);
        StreamReader GetExecutingJobInfo(string strJobId);
        StreamReader GetExecutingJobInfo(string strJobId, int iInfoFlags);
        IDmsStreamedFileCollection GetJobLogs(IEnumerable<IDMSRunHistory> histories);
        bool GetJobState(IDMSRunHistory history, string filename);
        /// <summary>
        /// Loaded data services are listed server-wide together with the slots left, or per entity.
        /// </summary>
        IEnumerable<IDMSDataServiceInfo> GetLoadedDataServices(out int iSlotsLeft);
        IEnumerable<IDMSDataServiceInfo> GetLoadedDataServices(bool bRefreshFromServer, out int iSlotsLeft);
        IEnumerable<IDMSDataServiceInfo> GetLoadedDataServices(IDMSEntity entity);
        IEnumerable<IDMSDataServiceInfo> GetLoadedDataServices(IDMSEntity entity, bool bRefreshFromServer);
        /// <summary>
        /// Unloading comes in a plain and a kill form, both returning a result object.
        /// </summary>
        IUnloadDataServiceResult UnloadDataService(IEnumerable<IDMSDataServiceInfo> coll);
        IUnloadDataServiceResult UnloadDataServiceKill(IEnumerable<IDMSDataServiceInfo> coll);
        void SetTimeout(int iTimeout);
        void SetRtTimeout(int iTimeout);
        void Uninitialize();
        void SetCredentials(IDmsCredentialsInfo credInfo);
        void SetToUnsecureCredentials();
        /// <summary>
        /// Account ids can be filtered by account type and by an id; GetAccountDetails returns full
        /// accounts by type, all of them, or by descriptor.
        /// </summary>
        IList<string> GetAccountIds();
        IList<string> GetAccountIds(DMSSecurityAccountType accountType);
        IList<string> GetAccountIds(DMSSecurityAccountType accountType, string strAcctId);
        IList<IDMSSecurityAccount> GetAccountDetails(DMSSecurityAccountType accountType);
        IList<IDMSSecurityAccount> GetAccountDetails();
        IDMSSecurityAccount GetAccountDetails(IDMSSecurityAccountDescriptor descriptor);
        void DeleteAccount(IDMSSecurityAccountDescriptor account);
        void SetPermissions(IDMSSecurityAccountDescriptor accounts, IList<IDMSCmdPermissionElement> permElems);
        /// <summary>
        /// ACLs are read for an object definition, an entity, or a container type and path, and
        /// written with SetACL.
        /// </summary>
        IDMSSecurityACList GetACL(IDMSObjectDefinition entity);
        IDMSSecurityACList GetACL(IDMSEntity entity);
        IDMSSecurityACList GetACL(string strContainerType, string strPath);
        void SetACL(IDMSSecurityACList acls);
        bool IsWsdlSupported { get; }
        /// <summary>
        /// Version support is checked against a version info object or a major and minor pair.
        /// </summary>
        bool IsSupportedServerVerion(IServerVersionInfo versionInfo);
        bool IsSupportedServerVerion(int major, int minor);
        IDMSRunHistory RefreshRunHistory(IDMSRunHistory history);
    }
}

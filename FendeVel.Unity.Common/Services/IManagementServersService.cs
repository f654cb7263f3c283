/*
 * Declares the operations on management servers and on the entities, jobs and run histories below
 * them, and walks their entity tree through the navigation interface. Connection, credential and
 * connection-file calls take the server entity (IISEntity). Job, service and history calls take an
 * entity or a run history. Moving items between repositories and servers comes in several
 * overloads: one entity or a list, objects or path strings. Failures come back through out
 * parameters such as error, errorCode and errorDetail. The service is disposable, so its owner is
 * expected to dispose it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Services
{
    public interface IManagementServersService : IDisposable, INavigationService<IDMSEntity>
    {
        bool ISRefreshing { get; set; }
        IServerVersionInfoEx GetAdditionalInformationForServer(IISEntity server);
        /// <summary>
        /// Returns a StreamReader, which is disposable; the interface has no matching call to
        /// release it, so the caller is left to close it.
        /// </summary>
        StreamReader GetLogInformation(IDMSRunHistory history);
        /// <summary>
        /// Reports success as the return value and a message through the error out parameter.
        /// </summary>
        bool GetStateInformation(IDMSRunHistory history, string filename, out string error);
        IEnumerable<IDMSEntity> GetConnections(IISEntity server);
        IEnumerable<IDMSEntity> GetOdbcSavedCredentials(IISEntity server);
        bool TransportRepositoryItemsToDMS(IDMSEntity targetFolder);
        /// <summary>
        /// The list form returns a success flag and hands back the server entities it made and the
        /// server's name.
        /// </summary>
        bool TransportRepositoryItemsToDMS(IDMSEntity targetFolder, IList<IRepositoryEntity> repositoryEntities, out IList<IDMSEntity> dmsEntities, out string dmsServerName);
        /// <summary>
        /// Reports failures through three lists (messages, codes, details) and a count, instead of
        /// a return value.
        /// </summary>
        void TransportRepositoryItemsToDMS(IList<IRepositoryEntity> entities, IDMSEntity toFolder, bool copyAndReplace, out IList<string> errors, out IList<int> errorCodes, out IList<string> errorDetails, out int count);
        void TransportRepositoryEntityToDMS(IRepositoryEntity entity, IDMSEntity toFolder, bool copyAndReplace, out string error, out int errorCode, out string errorDetail);
        /// <summary>
        /// Names the source, server, container type and target by strings and returns the
        /// server-side entity.
        /// </summary>
        IDMSEntity TransportRepositoryEntityToDMS(string repositoryFullPath, string serverID, string dsmContainerType, string dmsFullPath, bool copyAndReplace, out string error, out int errorCode, out string errorDetail);
        void TransportDMSEntitiesToRepository(IList<IDMSEntity> dmsEntities, IRepositoryEntity toFolder);
        /// <summary>
        /// Two target forms: a repository folder entity, or a repository path string.
        /// </summary>
        void TransportDMSEntityToRepository(IDMSEntity dmsEntity, IRepositoryEntity toFolder, out string error);
        void TransportDMSEntityToRepository(IDMSEntity dmsEntity, string reposFullPath, out string error);
        /// <summary>
        /// Four overloads: write the job information to a file path or return it as a reader, each
        /// with or without an iInfoFlags value.
        /// </summary>
        void GetExecutingJobInfo(IDMSRunHistory dmsEntity, string strFilePath, out string error);
        void GetExecutingJobInfo(IDMSRunHistory dmsEntity, string strFilePath, int iInfoFlags, out string error);
        StreamReader GetExecutingJobInfo(IDMSRunHistory dmsEntity, out string error);
        StreamReader GetExecutingJobInfo(IDMSRunHistory dmsEntity, int iInfoFlags, out string error);
        void UploadSaveCredentialsToDMS(IISEntity server, string strLocalFileName, string baseFileName);
        void DeleteSaveCredentialOnDMS(IISEntity server, string fileName);
        void UploadConnectionToDMS(IISEntity server, IDMSEntity connEntity, string strLocalFileName, string baseFileName);
        void CleanupDsnFile(IDMSEntity connEntity, string strLocalFileName);
        void DownloadConnectionFromDMS(IISEntity server, IDMSEntity connEntity, string strLocalFileName);
        bool IsNameUnique(IISEntity pm, string Name);
        void ResetServerPort(IISEntity server);
        void UnloadProcesses(IISEntity server);
        bool ClearCredentials(IISEntity server);
        /// <summary>
        /// The connect calls differ in what they give back: a flag and a message, only a message, a
        /// choice to show a message, or nothing.
        /// </summary>
        bool ConnectServer(IISEntity server, out string errorMessage);
        void ConnectToServerWithAuth(IISEntity server, out string errorMessage);
        void ReConnectServer(IISEntity server, bool displayMessage);
        void ConnectPrompt(IISEntity server);
        /// <summary>
        /// The plain and Kill forms take the same arguments and differ only in name.
        /// </summary>
        bool UnloadDataService(IDMSEntity entity, IList<IDMSDataServiceInfo> services);
        bool UnloadDataServiceKill(IDMSEntity entity, IList<IDMSDataServiceInfo> services);
        IDmsSecurityAdminService GetSecurityAdminService(IDMSEntity entity);
        string GetConnectionDetails(IISEntity server);
        /// <summary>
        /// Each pair has a form for one entity or server that returns a flag, and a form with no
        /// target that returns nothing.
        /// </summary>
        bool SetOnceHistoryFromDMSServer(IDMSEntity entity, bool onceFromDMSServer);
        void SetOnceHistoryFromDMSServer(bool onceFromDMSServer);
        bool SetOnceFromDMSServer(IISEntity server, bool onceFromDMSServer);
        void SetOnceFromDMSServer(bool onceFromDMSServer);
        IEnumerable<IDMSDataServiceInfo> GetLoadedServices(IDMSEntity entity, bool newList);
        IDMSRunHistory RefreshRunHistory(IDMSRunHistory history);
        void StopJob(IDMSRunHistory history);
        IList<IDMSRunHistory> GetRunHistory(IDMSEntity entity, string jobPath);
        bool CopyWSDLTo(IDMSEntity entity);
        bool CreateWSDL(IDMSEntity entity);
        bool DeleteRunHistory(IEnumerable<IDMSRunHistory> histories);
        bool DeleteEntity(IDMSEntity entity);
        bool RefreshEntity(IDMSEntity entity);
        IList<IISEntity> GetServers();
        bool RunArchJob(IDMSEntity jobEntity);
        void RunProfileJob(IDMSEntity jobEntity, bool bAppend, string strReportName, string strDescription, bool bGenerateStats, IEnumerable<IDmsVariableNameValuePair> lstValues);
        IRunRtDataServiceResult RunRtDataService(IDMSEntity jobEntity, IEnumerable<IDmsVariableNameValuePair> lstVarValues, IDmsRtDataTable inData);
        IEnumerable<IDmsVariableNameValuePair> RunRtProcessService(IDMSEntity jobEntity, IEnumerable<IDmsVariableNameValuePair> lstVarValues);
        /// <summary>
        /// StopJobs hands back its per-item errors as an IList, TerminateJobs as an IEnumerable.
        /// </summary>
        void StopJobs(IEnumerable<IDMSRunHistory> histories, out IList<IDmsItemErrorInfo<IDMSRunHistory>> errorInfoColl);
        void TerminateJobs(IEnumerable<IDMSRunHistory> histories, out IEnumerable<IDmsItemErrorInfo<IDMSRunHistory>> errorInfoColl);
        /// <summary>
        /// An ObservableCollection raises change notifications, so a bound editor sees added or
        /// removed variables.
        /// </summary>
        ObservableCollection<IDmsVariableNameValuePair> GetStartingVariables(IDMSEntity jobEntity);
        IList<object> GetStartingData(IDMSEntity entity);
        /// <summary>
        /// These repeat the INavigationService&lt;IDMSEntity&gt; members with the same signatures,
        /// so one implementation of each method meets both interfaces.
        /// </summary>
        IList<IDMSEntity> GetChildren(IDMSEntity parent);
        bool AllowsChildren(IDMSEntity entity);
        IDMSEntity GetParent(IDMSEntity item);
    }
}

// Stand-in for the client interfaces of the data management server client library.
using System;
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DotNetDisCommClient
{
    public interface IDisCommClient : IDisposable
    {
        void Initialize(string host, int port);
        void Initialize(string host, int port, int timeout);
        void SetCredentials(string userName, string password);
        void SetGarretraEnv();
    }

    public interface IDisJobCommClient : IDisCommClient
    {
        string Host { get; }
        int Port { get; }
        int Timeout { get; }
        string UserName { get; }
        string Password { get; }
        bool IsInitialized { get; }
        string InitErrorMsg { get; }
        string InitErrorDetail { get; }
        bool IsGarretraEnv { get; }
        void UnsetGarretraEnv();
        void SetTimeout(int timeout);
        void Terminate();
        DISServerVersionInfo GetServerVersion();

        void GetJobList(DISJobType type, ref IList<string> paths);
        void PostJob(string path, string localFileName, DISJobType type, bool copyAndReplace);
        void GetJobFile(string path, DISJobType type, string localFileName);
        void DeleteJob(string path, DISJobType type);
        DISGenerateWsdlRsp DISGenerateWsdl(string path, DISJobType type);
        void GetWorkflowJobParams(string path, DISJobType type, out IList<string> inputs, out IList<string> outputs);

        void RunArchJob(string path, bool generateStats, IList<DISArchVarValue> variables);
        void RunProfJob(string path, bool append, string reportName, string description, bool generateStats, IList<DISArchVarValue> variables);
        int GetJobStatuses(string filter);
        int GetJobStatuses(string filter, string path);
        DISGetJobStatusItemRsp GetJobStatusItem(int index);
        void TerminateJob(string jobId, bool kill);
        void DeleteJobLog(string jobId);
        void GetJobLog(string jobId, string fileName, bool stateOnly, GetJobLogCallbackDelegate callback, IntPtr callbackData);
        void GetExecutingJobInfo(string jobId, string fileName, int infoFlags);
        void UnloadProcesses();

        DISGetLoadedObjsRsp GetLoadedObjs(DISJobType type);
        DISGetLoadedObjsItemRsp GetLoadedObjsItem(int index);
        DISRtUnloadRsp RtUnload(IList<DISRtSvcUnload> services);
        DISRtIoInfoRsp RtIoInfo(string path);
        DISRtFieldInfoRsp RtInputFieldInfo(int index);
        DISRtFieldInfoRsp RtOutputFieldInfo(int index);
        string RtInputVariableName(int index);
        string RtOutputVariableName(int index);

        IList<DISSecurityAccount> GetAccounts(DISSecurityAccountType type);
        IList<DISSecurityAccount> GetAccounts(DMSSecurityAccountType type);
        IList<DISSecurityAccount> GetAccounts(DMSSecurityAccountType type, string accountId);
        void DeleteAccount(DMSSecurityAccountType type, string accountId);
        void SetPermissions(DISSecurityAccount account);
        DISSecurityACList GetACL(DMSServerObjectType type, string name);
        DISSecurityACList GetACL(DISJobType type, string path);
        void SetACL(DISSecurityACList acl);
    }

    public interface IDisRtCommClient : IDisCommClient
    {
        void SetInfieldInfo(int index, string name, DmsFieldDefType type, int length);
        void AddRow();
        void SetDataValue(int index, string value);
        void Run();
        void Run(IList<DISArchVarValue> variables);
        int OutputNumMacros();
        DISRtOutMacroRsp OutputMacro(int index);
        int OutputNumFields();
        DISRtFieldInfoRsp OutputFieldInfo(int index);
        int OutputNumRows();
        string OutputData(int field, int row);
        DISRunWorkflowServiceRsp RunWorkflowService(string path, IList<DISArchVarValue> variables);
    }
}

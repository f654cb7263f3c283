// Stand-in for the request and response types of the data management server client library.
using System.Collections.Generic;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.DotNetDisCommClient
{
    public class DISArchVarValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class DISGenerateWsdlRsp
    {
        public bool AllSucceeded { get; set; }
        public IList<string> SuccessList { get; set; }
        public IList<string> ErrList { get; set; }
    }

    public class DISRepositoryInfo
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Uuid { get; set; }
        public int Version { get; set; }
    }

    public class DISServerVersionInfo
    {
        public string FullVersion { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }
        public int Revision { get; set; }
        public string FullProductVersion { get; set; }
        public int ProductMajor { get; set; }
        public int ProductMinor { get; set; }
        public int ProductRevision { get; set; }
        public IList<string> DatabaseVersions { get; set; }
        public IList<string> LibraryVersions { get; set; }
        public IList<DISRepositoryInfo> RepositoryInfoColl { get; set; }
        public string AuthServerConnectionString { get; set; }

        public override string ToString()
        {
            return string.Format("FullVersion={0}|FullProductVersion={1}", FullVersion, FullProductVersion);
        }
    }

    public class DISGetJobStatusItemRsp
    {
        public string JobId { get; set; }
        public string Name { get; set; }
        public int StartTime { get; set; }
        public int EndTime { get; set; }
        public int Code { get; set; }
        public DISJobType JobType { get; set; }
        public bool HasState { get; set; }
    }

    public class DISGetLoadedObjsRsp
    {
        public int Count { get; set; }
        public int SlotsLeft { get; set; }
    }

    public class DISGetLoadedObjsItemRsp
    {
        public string DataOwner { get; set; }
        public string File { get; set; }
        public string Fileowner { get; set; }
        public string LdobjOwner { get; set; }
        public string RequestTime { get; set; }
        public int ServiceId { get; set; }
    }

    public class DISRtSvcUnload
    {
        public int ServiceId { get; set; }
        public string ServiceName { get; set; }
        public DISRtaUnloadType Mode { get; set; }
    }

    public class DISRtUnloadRsp
    {
        public int NumKilled { get; set; }
        public int NumScheduled { get; set; }
        public bool SomeFailed { get; set; }
    }

    public class DISRtIoInfoRsp
    {
        public int NumInputFields { get; set; }
        public int NumOutputFields { get; set; }
        public int NumInputVariables { get; set; }
        public int NumOutputVariables { get; set; }
    }

    public class DISRtFieldInfoRsp
    {
        public string Name { get; set; }
        public DISRtaDataType Type { get; set; }
        public int Size { get; set; }
    }

    public class DISRtOutMacroRsp
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class DISRunWorkflowServiceRsp
    {
        public IList<DISArchVarValue> Outputs { get; set; }
    }

    public class DISSecurityAccountDescriptor
    {
        public string AccountId { get; set; }
        public DMSSecurityAccountType Type { get; set; }
    }

    public class DISCmdPermissionElement
    {
        public DMSSecurityAccessValue AccessValue { get; set; }
        public string Description { get; set; }
        public DMSCmdPermBit PermissionBit { get; set; }
    }

    public class DISSecurityAccount
    {
        public DISSecurityAccountDescriptor AccountDescriptor { get; set; }
        public IList<DISCmdPermissionElement> Permissions { get; set; }
    }

    public class DISObjectDefinition
    {
        public string Name { get; set; }
        public DMSServerObjectType Type { get; set; }
    }

    public class DISSecurityACElement
    {
        public string AccountId { get; set; }
        public DMSSecurityAccessValue Permission { get; set; }
    }

    public class DISSecurityACList
    {
        public string Owner { get; set; }
        public DISObjectDefinition ObjectDefinition { get; set; }
        public IList<DISSecurityACElement> ACElements { get; set; }
    }
}

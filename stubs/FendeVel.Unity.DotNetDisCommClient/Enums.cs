// Stand-in for the enumerations of the data management server client library.
namespace FendeVel.Unity.DotNetDisCommClient
{
    /// <summary>Kinds of objects a data management server keeps.</summary>
    public enum DISJobType
    {
        RealTimeBatchType = 0,
        ProfileJobType = 1,
        RealTimeDataSvcType = 2,
        RealTimeProcessSvcType = 3,
        DSNType = 4,
        DSNSavedConnType = 5,
        ROM = 6,
        RealTimeDataSvcWsdlType = 7,
        RealTimeProcessSvcWsdlType = 8,

        DIS_JOB_TYPE_ARCH = RealTimeBatchType,
        DIS_JOB_TYPE_PROFILE = ProfileJobType,
        DIS_JOB_TYPE_DATASERVICE = RealTimeDataSvcType,
        DIS_JOB_TYPE_RT_PROCESS = RealTimeProcessSvcType,
        DIS_JOB_TYPE_ENT_DSN_CONNECT = DSNType,
        DIS_JOB_TYPE_ENT_DSN_SAVECONNNECT = DSNSavedConnType
    }

    public enum DISSecurityAccountType
    {
        DIS_SECURITY_USER = 0,
        DIS_SECURITY_GROUP = 1
    }

    public enum DISRtaUnloadType
    {
        RTA_DUMP = 0,
        RTA_ERASE = 1,
        DIS_RTA_UNLOAD_NO_FLUSH = RTA_DUMP,
        DIS_RTA_UNLOAD_KILL = RTA_ERASE
    }

    public enum DISRtaDataType
    {
        RTA_CHAR,
        RTA_INT,
        RTA_DOUBLE,
        RTA_DATETIME,
        RTA_BYTEARRAY
    }

    /// <summary>
    /// Status codes of a job run as the server reports them (the queued code is its own value).
    /// </summary>
    public static class DISJobStatusCode
    {
        public const int Running = 0;
        public const int CompletedSuccessfully = 1;
        public const int CompletedWithErrors = 2;
        public const int AbortedWithErrors = 3;
        public const int Stopped = 4;
        public const int Queued = 6;
    }

    public delegate int GetJobLogCallbackDelegate(System.IntPtr cbData);
}

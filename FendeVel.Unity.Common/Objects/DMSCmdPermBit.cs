/*
 * Lists 32 permissions, numbered 0 to 31 by their order since none has an explicit value, so
 * inserting or reordering members changes every later value; the CP_ members come in groups of
 * List, Post, Delete and Execute for each of four object kinds.
 */
namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// Command and object permissions of a data management server.
    /// </summary>
    public enum DMSCmdPermBit
    {
        Read,
        Update,
        Create,
        Delete,
        Execute,
        ReadAcl,
        WriteAcl,
        Lock,
        Unlock,
        Tag,
        WriteExternalAttributes,
        WriteExternalContent,
        Session,
        Administration,
        Batch,
        Collaboration,
        CP_ListBatchJob,
        CP_PostBatchJob,
        CP_DeleteBatchJob,
        CP_ExecuteBatchJob,
        CP_ListProfileJob,
        CP_PostProfileJob,
        CP_DeleteProfileJob,
        CP_ExecuteProfileJob,
        CP_ListDataService,
        CP_PostDataService,
        CP_DeleteDataService,
        CP_ExecuteDataService,
        CP_ListProcessService,
        CP_PostProcessService,
        CP_DeleteProcessService,
        CP_ExecuteProcessService
    }
}

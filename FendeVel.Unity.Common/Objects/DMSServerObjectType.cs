namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// Kind of object on a data management server whose access list can be read or written.
    /// </summary>
    public enum DMSServerObjectType
    {
        BatchJob,
        ProfileJob,
        DataService,
        ProcessService,
        Dsn,
        DsnSavedConnection
    }
}

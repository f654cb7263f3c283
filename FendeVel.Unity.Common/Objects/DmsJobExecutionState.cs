namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// State of a job run on a data management server.
    /// </summary>
    public enum DmsJobExecutionState
    {
        Unknown,
        Queued,
        Waiting,
        Running,
        Stopped,
        CompletedSuccessfully,
        CompletedWithErrors,
        AbortedWithErrors
    }
}

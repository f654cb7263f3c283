namespace FendeVel.Unity.Common.Objects
{
    /// <summary>
    /// State of a job run on a data management server. After Waiting the states follow the
    /// server's status codes one up; Queued has its own code.
    /// </summary>
    public enum DmsJobExecutionState
    {
        Waiting,
        Running,
        CompletedSuccessfully,
        CompletedWithErrors,
        AbortedWithErrors,
        Stopped,
        Queued
    }
}

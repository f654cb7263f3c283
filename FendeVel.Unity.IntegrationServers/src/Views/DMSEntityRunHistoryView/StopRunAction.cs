namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityRunHistoryView
{
    /// <summary>
    /// Possible answers when stopping a run: retry, terminate, or let it continue.
    /// </summary>
    public enum StopRunAction
    {
        Retry,
        Terminate,
        Continue,
        // The stop service names the Retry answer (stop the run again) StopRun.
        StopRun = Retry
    }
}

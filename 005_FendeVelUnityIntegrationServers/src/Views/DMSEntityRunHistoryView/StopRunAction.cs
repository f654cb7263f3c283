namespace FendeVel.Unity.IntegrationServers.Views.DMSEntityRunHistoryView
{
    /// <summary>
    /// Possible answers when stopping a run: retry, terminate, or let it continue.
    /// </summary>
    public enum StopRunAction
    {
        Retry,
        Terminate,
        Continue
    }
}

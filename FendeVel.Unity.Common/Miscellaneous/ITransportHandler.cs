namespace FendeVel.Unity.Common.Miscellaneous
{
    /// <summary>
    /// Runs an import or export; its progress manager shows the progress and takes a cancel request.
    /// </summary>
    public interface ITransportHandler
    {
        ProgressManager ProgressMgr { get; }
    }
}

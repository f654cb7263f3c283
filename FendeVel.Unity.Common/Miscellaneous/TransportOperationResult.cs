namespace FendeVel.Unity.Common.Miscellaneous
{
    /// <summary>How a transport of items ended.</summary>
    public enum TransportOperationResult
    {
        Success,
        Error,
        Fail,
        Canceled,
        Aborted
    }
}

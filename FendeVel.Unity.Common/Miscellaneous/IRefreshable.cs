namespace FendeVel.Unity.Common.Miscellaneous
{
    /// <summary>
    /// Something that brings itself up to date on request; returns whether it did.
    /// </summary>
    public interface IRefreshable
    {
        bool Refresh(params object[] refreshParams);
    }
}

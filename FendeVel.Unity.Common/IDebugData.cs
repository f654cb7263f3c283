namespace FendeVel.Unity.Common
{
    /// <summary>Whether the studio shows its debugging aids (such as mock data buttons).</summary>
    public interface IDebugData
    {
        bool IsEnabled { get; }
    }
}

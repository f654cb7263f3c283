/*
 * Result of an unload request: counts killed and scheduled, and whether any failed.
 */
namespace FendeVel.Unity.Common.Objects
{
    public interface IUnloadDataServiceResult
    {
        int NumKilled { get; set; }
        int NumScheduled { get; set; }
        bool SomeFailed { get; set; }
    }
}

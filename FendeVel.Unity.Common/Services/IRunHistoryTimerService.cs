/*
 * A run-history timer whose single property repeats one already declared by ITimerService.
 */
namespace FendeVel.Unity.Common.Services
{
    public interface IRunHistoryTimerService : ITimerService
    {
        bool IsPublishingRefreshEvent { get; set; }
    }
}

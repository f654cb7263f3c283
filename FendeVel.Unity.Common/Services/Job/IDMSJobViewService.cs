using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Services.Job
{
    /// <summary>
    /// Shows the status of a job run on a data management server.
    /// </summary>
    public interface IDMSJobViewService
    {
        void ViewJob(IDMSRunHistory history);
    }
}

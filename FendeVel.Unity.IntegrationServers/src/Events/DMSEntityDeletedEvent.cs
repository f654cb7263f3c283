using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Events
{
    /// <summary>
    /// Published after a job or service was deleted on its server.
    /// </summary>
    public class DMSEntityDeletedEvent : CompositePresentationEvent<IDMSEntity>
    {
    }
}

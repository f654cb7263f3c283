using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Events
{
    /// <summary>
    /// Published to ask every management server view to refresh; the timer publishes it on each auto-refresh tick.
    /// </summary>
    public class RefreshDMSEvent : CompositePresentationEvent<object>
    {
    }
}

/*
 * Composite presentation event whose payload is a run history entry.
 */
using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Events
{
    public class RunStoppedEvent : CompositePresentationEvent<IDMSRunHistory>
    {
    }
}

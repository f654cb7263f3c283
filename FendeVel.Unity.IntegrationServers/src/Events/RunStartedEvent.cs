/*
 * Published by Run with the job entity once a profile job starts.
 */
using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Events
{
    public class RunStartedEvent : CompositePresentationEvent<IDMSEntity>
    {
    }
}

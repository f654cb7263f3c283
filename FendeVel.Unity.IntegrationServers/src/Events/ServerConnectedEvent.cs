/*
 * Composite presentation event carrying a single string as its payload.
 */
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.IntegrationServers.Events
{
    public class ServerConnectedEvent : CompositePresentationEvent<string>
    { }
}

/*
 * Composite presentation event carrying a list of strings as its payload.
 */
using System.Collections.Generic;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.IntegrationServers.Events
{
    public class OptionChangedEvent : CompositePresentationEvent<IList<string>>
    {
    }
}

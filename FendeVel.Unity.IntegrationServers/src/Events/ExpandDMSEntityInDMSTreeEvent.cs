using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.IntegrationServers.Events
{
    /// <summary>
    /// Published to expand a server entity in the navigation tree.
    /// </summary>
    public class ExpandDMSEntityInDMSTreeEvent : CompositePresentationEvent<IDMSEntity>
    {
    }
}

using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>A connection's listing must be loaded again.</summary>
    public class DatabaseConnectionsRefreshEvent : CompositePresentationEvent<IEntity>
    {
    }
}

using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Reloads the data connections under this entity.</summary>
    public class RefreshDatabaseConnections : CompositePresentationEvent<IEntity>
    {
    }
}

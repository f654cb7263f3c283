using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Reloads the data tree under this entity (null: the whole tree).</summary>
    public class RefreshDatabasesTree : CompositePresentationEvent<IEntity>
    {
    }
}

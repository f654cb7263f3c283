using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Clears the cached credentials of a connection (null: of all).</summary>
    public class ClearCachedCredentialsEvent : CompositePresentationEvent<IEntity>
    {
    }
}

using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Reloads the federation server connections.</summary>
    public class RefreshFedSvrConnectionsEvent : CompositePresentationEvent<IEntity>
    {
    }
}

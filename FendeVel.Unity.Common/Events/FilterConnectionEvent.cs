using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Opens a connection's filter dialog.</summary>
    public class FilterConnectionEvent : CompositePresentationEvent<IEntity>
    {
    }
}

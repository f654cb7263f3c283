using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Shows an entity's details.</summary>
    public class ShowEntityDetailsEvent : CompositePresentationEvent<IEntity>
    {
    }
}

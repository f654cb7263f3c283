using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Opens an entity in its editor or view.</summary>
    public class OpenEntityEvent : CompositePresentationEvent<IEntity>
    {
    }
}

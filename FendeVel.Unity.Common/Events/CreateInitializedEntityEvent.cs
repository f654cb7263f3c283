using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Creates a new entity of a type, filled from the data given.</summary>
    public class CreateInitializedEntityEvent : CompositePresentationEvent<CreateInitializedEntityEventArgs>
    {
    }
}

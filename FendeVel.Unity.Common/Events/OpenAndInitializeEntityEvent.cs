using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Opens an existing entity, filled from the data given.</summary>
    public class OpenAndInitializeEntityEvent : CompositePresentationEvent<OpenAndInitializeEntityEventArgs>
    {
    }
}

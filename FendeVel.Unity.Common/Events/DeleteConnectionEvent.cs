using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Deletes these connections.</summary>
    public class DeleteConnectionEvent : CompositePresentationEvent<System.Collections.IList>
    {
    }
}

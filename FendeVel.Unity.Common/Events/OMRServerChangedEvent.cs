using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>
    /// Published with the new name when the signed-in metadata server changes.
    /// </summary>
    public class OMRServerChangedEvent : CompositePresentationEvent<string>
    {
    }
}

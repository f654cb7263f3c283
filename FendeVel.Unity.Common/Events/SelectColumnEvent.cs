using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Selects the column of this name in the open table's columns.</summary>
    public class SelectColumnEvent : CompositePresentationEvent<string>
    {
    }
}

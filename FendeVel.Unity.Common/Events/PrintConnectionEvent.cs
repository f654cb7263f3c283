using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Prints this view of connections.</summary>
    public class PrintConnectionEvent : CompositePresentationEvent<System.Windows.FrameworkElement>
    {
    }
}

using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>A connection was added.</summary>
    public class AddConnectionEvent : CompositePresentationEvent<IConnectionEventInfo>
    {
    }
}

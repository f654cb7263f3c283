using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>A connection was changed.</summary>
    public class UpdateConnectionEvent : CompositePresentationEvent<IConnectionEventInfo>
    {
    }
}

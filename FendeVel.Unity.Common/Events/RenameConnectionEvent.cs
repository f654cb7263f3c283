using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>A connection was renamed.</summary>
    public class RenameConnectionEvent : CompositePresentationEvent<IConnectionEventInfo>
    {
    }
}

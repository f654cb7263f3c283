using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>A federation server connection was renamed.</summary>
    public class RenameFedServerEvent : CompositePresentationEvent<IConnectionEventInfo>
    {
    }
}

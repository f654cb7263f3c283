using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>A federation server connection was changed.</summary>
    public class UpdateFedServerEvent : CompositePresentationEvent<IConnectionEventInfo>
    {
    }
}

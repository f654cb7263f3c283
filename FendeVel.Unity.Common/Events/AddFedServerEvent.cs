using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>A federation server connection was added.</summary>
    public class AddFedServerEvent : CompositePresentationEvent<IConnectionEventInfo>
    {
    }
}

using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>A connection's saved credentials changed.</summary>
    public class SavedCredentialsEvent : CompositePresentationEvent<IConnectionEventInfo>
    {
    }
}

using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Views.DatabaseConnection;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>A connection was deleted from the tree.</summary>
    public class DeleteTreeConnectionEvent : CompositePresentationEvent<IConnectionEventInfo>
    {
    }
}

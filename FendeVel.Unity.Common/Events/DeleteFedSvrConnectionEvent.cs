using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Deletes these federation server connections.</summary>
    public class DeleteFedSvrConnectionEvent : CompositePresentationEvent<System.Collections.IList>
    {
    }
}

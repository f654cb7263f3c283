using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>
    /// Asks the administration tree to find and select the node of the given item.
    /// </summary>
    public class FindInAdminTreeEvent : CompositePresentationEvent<object>
    {
    }
}

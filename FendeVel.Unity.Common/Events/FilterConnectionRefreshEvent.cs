using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>A connection's filter changed; its listing must be loaded again.</summary>
    public class FilterConnectionRefreshEvent : CompositePresentationEvent<IEntity>
    {
    }
}

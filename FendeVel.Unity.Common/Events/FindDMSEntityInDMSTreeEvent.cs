using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>
    /// Published to select a server entity in the navigation tree.
    /// </summary>
    public class FindDMSEntityInDMSTreeEvent : CompositePresentationEvent<IDMSEntity>
    {
    }
}

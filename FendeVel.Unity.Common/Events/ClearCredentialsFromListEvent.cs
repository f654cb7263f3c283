using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Clears the saved credentials of a connection chosen in a list.</summary>
    public class ClearCredentialsFromListEvent : CompositePresentationEvent<IEntity>
    {
    }
}

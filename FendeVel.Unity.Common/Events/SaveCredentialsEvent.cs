using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.Common.Objects;

namespace FendeVel.Unity.Common.Events
{
    /// <summary>Saves the credentials of a connection.</summary>
    public class SaveCredentialsEvent : CompositePresentationEvent<IEntity>
    {
    }
}

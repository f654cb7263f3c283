using FendeVel.Unity.Common.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.CustomizeEditors.Events
{
    /// <summary>
    /// Published with the entity when an editor already open for it is brought to the front.
    /// </summary>
    public class EditorShownEvent : CompositePresentationEvent<IEntity>
    {
    }
}

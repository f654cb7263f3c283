using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// QKBEntity is changed.
    /// </summary>
    public class QKBEntityChangedEvent : CompositePresentationEvent<IQKBEntity>
    {
    }
}

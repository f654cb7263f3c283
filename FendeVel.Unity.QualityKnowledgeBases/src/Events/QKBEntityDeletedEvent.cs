using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// QKBEntity is deleted.
    /// </summary>
    public class QKBEntityDeletedEvent : CompositePresentationEvent<IQKBEntity>
    {
    }
}

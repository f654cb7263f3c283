using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// QKBEntity is locked.
    /// </summary>
    public class QKBEntityLockedEvent : CompositePresentationEvent<IQKBEntity>
    {
    }
}

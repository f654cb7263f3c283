using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// QKBEntity is unlocked.
    /// </summary>
    public class QKBEntityUnlockedEvent : CompositePresentationEvent<IQKBEntity>
    {
    }
}

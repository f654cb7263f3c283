using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// QKBEntity is added
    /// </summary>
    public class QKBEntityAddedEvent : CompositePresentationEvent<IQKBEntity>
    {
    }
}

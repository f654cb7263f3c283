using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// QKB have been deleted.
    /// </summary>
    public class QKBDeletedEvent : CompositePresentationEvent<IDMSQKB>
    {
    }
}

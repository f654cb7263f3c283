using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// New QKB is created.
    /// </summary>
    public class QKBAddedEvent : CompositePresentationEvent<IDMSQKB>
    {
    }
}

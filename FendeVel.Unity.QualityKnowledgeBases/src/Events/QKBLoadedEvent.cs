using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// QKB loaded.
    /// </summary>
    public class QKBLoadedEvent : CompositePresentationEvent<IDMSQKB>
    {
    }
}

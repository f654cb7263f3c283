using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// QKB closed.
    /// </summary>
    public class QKBClosedEvent : CompositePresentationEvent<IDMSQKB>
    {
    }
}

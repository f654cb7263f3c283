using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// A regular QKB is opened.
    /// </summary>
    public class QKBOpenedEvent : CompositePresentationEvent<IDMSQKB>
    {
    }
}

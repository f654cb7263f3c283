using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// Bootleg QKB released.
    /// </summary>
    public class PreviewQKBReleasedEvent : CompositePresentationEvent<IDMSQKB>
    {
    }
}

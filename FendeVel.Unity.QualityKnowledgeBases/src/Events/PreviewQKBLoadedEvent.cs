using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// A bootleg QKB is loaded.
    /// </summary>
    public class PreviewQKBLoadedEvent : CompositePresentationEvent<IDMSQKB>
    {
    }
}

using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// QKB require reload
    /// </summary>
    public class QKBRequireReloadedEvent : CompositePresentationEvent<IDMSQKB>
    {
    }
}

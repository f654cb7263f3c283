using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// QKB import process start.
    /// </summary>
    public class QKBImportStartEvent : CompositePresentationEvent<IDMSQKB>
    {
    }
}

/*
 * Declares an event-aggregator event that carries the affected IDMSQKB as its payload.
 */
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    public class PreviewQKBImportedEvent : CompositePresentationEvent<IDMSQKB>
    {
    }
}

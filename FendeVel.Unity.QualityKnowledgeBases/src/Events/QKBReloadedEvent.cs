/*
 * Declares an event-aggregator event carrying the affected IDMSQKB as payload.
 */
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    public class QKBReloadedEvent : CompositePresentationEvent<IDMSQKB>
    {
    }
}

/*
 * Declares an event-aggregator event whose payload is the IDMSQKB it concerns.
 */
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    public class QKBModifiedEvent : CompositePresentationEvent<IDMSQKB>
    {
        
    }
}

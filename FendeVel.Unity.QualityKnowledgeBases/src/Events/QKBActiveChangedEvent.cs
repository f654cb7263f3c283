/*
 * Declares an event-aggregator event whose payload holds the previous and the new IDMSQKB as plain
 * public fields.
 */
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    public class QKBActiveChangedEvent : CompositePresentationEvent<QKBActiveChangedPayLoad>
    {
    }

    public class QKBActiveChangedPayLoad
    {
        public IDMSQKB OldValue;
        public IDMSQKB NewValue;
    }
}

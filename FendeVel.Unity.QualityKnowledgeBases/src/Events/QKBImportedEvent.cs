/*
 * Declares an event-aggregator event whose payload pairs an IDMSQKB with a success flag; the
 * constructor sets both, and their private setters keep them fixed afterwards.
 */
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    public class QKBImportedEventArgs
    {
        public IDMSQKB QKB { get; private set; }
        public bool Succeed { get; private set; }

        public QKBImportedEventArgs(IDMSQKB qkb, bool succeed)
        {
            this.QKB = qkb;
            this.Succeed = succeed;
        }
    }

    public class QKBImportedEvent : CompositePresentationEvent<QKBImportedEventArgs>
    { 
    }
}

/*
 * Declares an event-aggregator event whose payload pairs an IDMSQKB with CancelEventArgs, so a
 * subscriber can set Cancel for the publisher to read.
 */
using System.ComponentModel;
using System.Collections.Generic;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    public class PreviewQKBSavedEvent : CompositePresentationEvent<KeyValuePair<IDMSQKB, CancelEventArgs>>
    {

    }
}

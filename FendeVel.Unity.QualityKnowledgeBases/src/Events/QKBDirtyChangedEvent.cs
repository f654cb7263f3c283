using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// QKB dirty status changed, including busy and IsReadOnly.
    /// </summary>
    public class QKBDirtyChangedEvent : CompositePresentationEvent<IDMSQKB>
    {
        
    }
}

using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// QKB Release has started
    /// </summary>
    public class QKBReleasingEvent : CompositePresentationEvent<IDMSQKB>
    {
        
    }
}

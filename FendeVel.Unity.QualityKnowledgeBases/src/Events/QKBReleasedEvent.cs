using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// QKB has been released.
    /// </summary>
    public class QKBReleasedEvent : CompositePresentationEvent<IDMSQKB>
    {
        
    }
}

using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// Unshared and unlicensed QKB needs user confirmation before editing.
    /// </summary>
    public class CustomizeUnlicensedEvent : CompositePresentationEvent<IDMSQKB>
    {
    }
}

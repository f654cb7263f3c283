using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Composite.Presentation.Events;

namespace FendeVel.Unity.QualityKnowledgeBases.Events
{
    /// <summary>
    /// Definition deprecate changed.
    /// </summary>
    public class DefinitionDeprecateChangedEvent : CompositePresentationEvent<IQKBDefinition>
    { 
    }
}

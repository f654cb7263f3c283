/*
 * An entity that exposes a QKB definition through a read-only property.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.QualityKnowledgeBases.Objects;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public interface IDefinitionNodePM : IEntity
    {
        IQKBDefinition Definition { get; }
    }
}

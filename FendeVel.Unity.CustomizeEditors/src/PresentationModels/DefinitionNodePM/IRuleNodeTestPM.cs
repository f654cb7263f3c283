/*
 * Node test model that takes a rule index through a write-only property.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public interface IRuleNodeTestPM : INodeTestPM
    {
        int RuleIndex { set; }
    }
}

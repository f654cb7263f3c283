/*
 * Node test model that takes a sensitivity through a write-only property.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public interface ISensNodeTestPM : INodeTestPM
    {
        int Sensitivity { set; }
    }
}

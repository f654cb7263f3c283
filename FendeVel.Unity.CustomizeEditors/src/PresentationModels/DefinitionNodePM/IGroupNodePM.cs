/*
 * Group node presentation model. It joins INodePM with IPFDGroup and adds the child node count and
 * the last child's name.
 */
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Annotations;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public interface IGroupNodePM : INodePM, IPFDGroup
    {
        int NodeCount { get; }
        string LastChildName { get; }
    }
}

/*
 * Complete node presentation model, combining property and test behavior with PFD node layout and
 * disposal. It also reports whether the node can be removed.
 */
using System;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Annotations;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public interface INodePM : INodePropertyPM, INodeTestPM, IPFDNode, IDisposable
    {
        bool CanRemove { get; }
    }
}

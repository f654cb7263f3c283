/*
 * Node presentation model that also exposes a property vault file item. The member name starts
 * with a lowercase letter, so callers and bindings must use that exact spelling.
 */
using FendeVel.Unity.Common.Editor;
using FendeVel.Unity.Common.Objects;
using FendeVel.Unity.CustomizeEditors.Annotations;
using FendeVel.Unity.CustomizeEditors.PFD;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public interface ILibraryFileNodePM : INodePM
    {
        IPropertyVaultFileItem propertyVaultItem { get; }
    }
}

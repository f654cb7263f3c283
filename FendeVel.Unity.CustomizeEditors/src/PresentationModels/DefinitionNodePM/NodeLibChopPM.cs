/*
 * Connects a chop-table library node to the shared library-file editing base. These overrides
 * supply the chop-table chooser, read and write the node's library name, and give the message
 * shown when no table is set.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// NodeLibChopPM
    /// </summary>
    public class NodeLibChopPM : LibraryFileNodePMBase<DefNodeLibChop>
    {
        public NodeLibChopPM(IUnityContainer container) : base(container) {}

        protected override IPropertyVaultFileItem CreateVaultFileItem()
        {
            // The chooser starts on the node's current library name.
            return PropertyItemFactory.CreatePropertyChopTableItem(Resources.DefinitionNodeLibChopChooserLabel, GetLibrary());
        }

        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }

        protected override void SetLibrary(string shortName)
        {
            // Stores the short name exactly as the base passes it.
            node.SetLibrary(shortName);
        }

        protected override string VaultFielErrorMsg
        {
            get { return Resources.DefinitionNodeRequiredChopTableMsg; }
        }
    }
}

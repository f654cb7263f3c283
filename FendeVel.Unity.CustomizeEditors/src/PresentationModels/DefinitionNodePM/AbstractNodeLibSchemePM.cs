/*
 * Plugs a scheme picker into LibraryFileNodePMBase. CreateVaultFileItem builds the picker through
 * PropertyItemFactory, labelled from resources and seeded with GetLibrary(). VaultFielErrorMsg
 * hands the base class the scheme error text for this file item.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public abstract class AbstractNodeLibSchemePM<T> : LibraryFileNodePMBase<T> where T : DefNode
    {
        public AbstractNodeLibSchemePM(IUnityContainer container)
            : base(container)
        {
        }

        protected override IPropertyVaultFileItem CreateVaultFileItem()
        {
            return PropertyItemControls.PropertyItems.PropertyItemFactory.CreatePropertySchemeItem(
                Resources.DefinitionNodeSchemeLabel, GetLibrary());
        }

        protected override string VaultFielErrorMsg
        {
            get
            {
                return Resources.DefinitionNodeRequiredSchemeMsg;
            }
        }
    }
}

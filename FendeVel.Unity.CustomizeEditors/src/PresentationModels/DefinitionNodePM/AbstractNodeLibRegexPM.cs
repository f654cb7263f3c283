/*
 * Plugs a regular-expression library picker into LibraryFileNodePMBase. CreateVaultFileItem builds
 * the picker through PropertyItemFactory, labelled from resources and seeded with GetLibrary().
 * VaultFielErrorMsg hands the base class the regex-library error text for this file item.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public abstract class AbstractNodeLibRegexPM<T> : LibraryFileNodePMBase<T> where T : DefNode
    {
        public AbstractNodeLibRegexPM(IUnityContainer container)
            : base(container)
        {
        }

        protected override IPropertyVaultFileItem CreateVaultFileItem()
        {
            return PropertyItemControls.PropertyItems.PropertyItemFactory.CreatePropertyRegexLibItem(
                    Resources.DefinitionNodeRegexLibLabel, GetLibrary());
        }

        protected override string VaultFielErrorMsg
        {
            get
            {
                return Resources.DefinitionNodeRequiredRegexLibMsg;
            }
        }
    }
}

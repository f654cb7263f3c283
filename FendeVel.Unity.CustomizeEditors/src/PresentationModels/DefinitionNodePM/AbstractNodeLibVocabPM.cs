/*
 * Plugs a vocabulary library picker into LibraryFileNodePMBase. CreateVaultFileItem builds it
 * through PropertyItemFactory, seeded with GetLibrary() and given a confirmation title for
 * changing the vocabulary. VaultFielErrorMsg supplies the vocabulary-library error text. The class
 * also implements IRequireReloadPM, so a changed vocabulary selection can ask for a reload.
 */
using System;
using System.ComponentModel;
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Events;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;
using FendeVel.Unity.QualityKnowledgeBases.Objects;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public abstract class AbstractNodeLibVocabPM<T> : LibraryFileNodePMBase<T>, IRequireReloadPM where T : DefNode
    {
        public AbstractNodeLibVocabPM(IUnityContainer container)
            : base(container)
        {
        }

        protected override IPropertyVaultFileItem CreateVaultFileItem()
        {
            return PropertyItemControls.PropertyItems.PropertyItemFactory.CreatePropertyVocabularyItem(
                    Resources.DefinitionNodeVocabLibLabel, GetLibrary(), false, Resources.DefinitionPropertyViewConfirmChangeVocabularyTitle);
        }

        protected override string VaultFielErrorMsg
        {
            get
            {
                return Resources.DefinitionNodeRequiredVocabLibMsg;
            }
        }

        /// <summary>
        /// A SelectedShortName change raises RequireReload, but only when there is a subscriber.
        /// Without a subscriber, or for any other property, the change goes to the base handler.
        /// </summary>
        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedShortName" && this.RequireReload != null)
            {
                this.RequireReload(this, new BoolEventArgs(true));
            }
            else
                base.OnPropertyChanged(sender, null);
        }

        public event EventHandler<BoolEventArgs> RequireReload;
    }
}

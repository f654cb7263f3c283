/*
 * Shows a guess-language scoring node's bias as one list selection and writes each new selection
 * back to the node.
 */
using FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Properties;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    /// <summary>
    /// NodeGuessLanguageScoringPM
    /// </summary>
    public class NodeGuessLanguageScoringPM : NodePMBase<DefNodeGuessLanguageScoring>
    {
        private IPropertyStringListSelectionItem propertyBiasListSelectionItem = null;

        public NodeGuessLanguageScoringPM(IUnityContainer container) : base(container) {}

        protected override void InitPropertyItems()
        {
            // The list index is the ScoringBias value cast to int, and UpdateBias casts it back.
            // The list order must therefore match the enum's values.
            propertyBiasListSelectionItem = PropertyItemFactory.CreateScoringBiasPropertyItem((int)node.GetScoringBias(),Resources.DefinitionNodeGuessLanguageScoringBiasLabel);
            AddPropertyItemWithHandler(propertyBiasListSelectionItem,UpdateBias, "SelectedIndex");
        }

        private void UpdateBias()
        {
            // Runs on every SelectedIndex change, with no validation step.
            node.SetScoringBias((ScoringBias)propertyBiasListSelectionItem.SelectedIndex);
        }
    }
}

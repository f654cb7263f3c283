/*
 * Edits a guess regex node by adding a language-regex likelihood list below the base items. A
 * change to the list, or a library update, runs ValidateChanges and, when it passes, writes vault
 * and likelihood to the node together.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;
    using System.Collections.Generic;

    public class NodeLibRegexGuessPM : AbstractNodeLibRegexPM<BlueFusionPP.DefNodeLibRegexGuess>
    {
        private PropertyItemControls.PropertyItems.IPropertyStringListSelectionItem propertyLikelihoodItem;
        private int selectedCategoryIndex = 0;
        private IList<Objects.AbbrevDescInfo> categoryList;


        public NodeLibRegexGuessPM(IUnityContainer container) : base(container)
        {
        }
        /// <summary>
        /// Generates default propertyItems.
        /// </summary>
        /// 
        protected override void InitPropertyItems()
        {
            base.InitPropertyItems();

            //likelihood
            var likelihoodInt = node.GetLikelihood();
            // UnsetLanguageRegexLikelihood becomes -1, meaning no selection; other values are used
            // as the list index, which SaveAll casts back.
            propertyLikelihoodItem =
            PropertyItemControls.PropertyItems.PropertyItemFactory.CreateLanguageRegexLikelihoodPropertyItem(likelihoodInt == BlueFusionPP.LanguageRegexLikelihood.UnsetLanguageRegexLikelihood ? -1 : (int)likelihoodInt);
            AddSeparator();
            // Likelihood changes are routed through SaveAll, which validates before writing.
            AddPropertyItemWithHandler(propertyLikelihoodItem, SaveAll, "SelectedIndex");
        }

        public override bool ValidateChanges()
        {
            bool ret = base.ValidateChanges();
            if (ret)
            {
                // Having no likelihood selected fails validation, but no message is set here.
                if (-1 == propertyLikelihoodItem.SelectedIndex)
                    ret = false;
            }
            return ret;
        }

        protected override void UpdateLibrary()
        {
            // Library changes take the same validated save path as likelihood changes.
            SaveAll();
        }
        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }
        /// <summary>
        /// Saves the changes.
        /// </summary>
        private void SaveAll()
        {
            if (ValidateChanges())
            {
                var vaultShortName = propertyVaultItem.SelectedShortName;
                // Validation has already ruled out -1, so the index is cast straight back to the
                // enum.
                var likelihood = (BlueFusionPP.LanguageRegexLikelihood)propertyLikelihoodItem.SelectedIndex;

                node.Set(vaultShortName, likelihood);
            }
        }
    }
}

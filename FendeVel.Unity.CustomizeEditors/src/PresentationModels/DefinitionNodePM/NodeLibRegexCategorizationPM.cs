/*
 * Shows a categorization regex node as editable property items: a category list (labelled as
 * gender when the node uses no likelihoods), a likelihood list when it does, and a stop-search
 * flag except on custom QKB definitions. InitPropertyItems runs LoadCategories first, so
 * categoryList and selectedCategoryIndex are ready before the category item is built, and the
 * item's indices line up with categoryList. Each item added here has SaveAll as its change
 * handler. SaveAll runs ValidateChanges and, only on success, writes vault, category abbreviation,
 * likelihood and stop flag to the node in one Set call. UpdateLibrary goes through the same path.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Microsoft.Practices.Unity;
    using System.Collections.Generic;

    /// <summary>
    /// View model of NodePMLibRegexCategorization
    /// </summary>
    public class NodeLibRegexCategorizationPM : AbstractNodeLibRegexPM<BlueFusionPP.DefNodeLibRegexCategorization>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NodeLibRegexCategorizationPM"/> class.
        /// </summary>
        public NodeLibRegexCategorizationPM(IUnityContainer container) : base(container)
        {
        }

        #region Properties
        private PropertyItemControls.PropertyItems.PropertyCategoryItem propertyCategoryItem;
        /// <summary>
        /// Stays null for custom QKB definitions, which never create this item.
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertyBooleanItem propertyIsStopSearchItem;
        /// <summary>
        /// Stays null when the node uses no likelihoods; ValidateChanges and SaveAll both check for
        /// null.
        /// </summary>
        private PropertyItemControls.PropertyItems.IPropertyStringListSelectionItem propertyLikelihoodItem;
        /// <summary>
        /// LoadCategories resets this to -1 before it is read, so the initial 0 is never used.
        /// </summary>
        private int selectedCategoryIndex = 0;
        /// <summary>
        /// Rebuilt by LoadCategories; a category item's SelectedIndex is used directly as an index
        /// into this list.
        /// </summary>
        private IList<Objects.AbbrevDescInfo> categoryList;
        #endregion
        /// <summary>
        /// Generates default propertyItems.
        /// </summary>
        /// 
        protected override void InitPropertyItems()
        {
            // Base items are created first, so they appear above the items added here.
            base.InitPropertyItems();

            //load categories
            LoadCategories();
            // The category label is the default; the gender label replaces it only when the node
            // uses no likelihoods, and then no likelihood item is created.
            var title = Properties.Resources.DefinitionNodePropertyViewCategoryLabel;
            if (node.UsesLikelihoods())
            {
                //likelihood
                var likelihoodInt = node.GetLikelihood();
                // UnsetLikelihood becomes -1, meaning no selection; any other value's integer is
                // used as the list index, and SaveAll casts the index back, so list order must
                // follow the enum values.
                propertyLikelihoodItem =
                PropertyItemControls.PropertyItems.PropertyItemFactory.CreateLikeHoodPropertyItem(likelihoodInt == BlueFusionPP.Likelihood.UnsetLikelihood ? -1 : (int)likelihoodInt);
            }
            else
            {
                title = Properties.Resources.DefinitionNodePropertyViewGenderLabel;
            }
            // Starts at -1, meaning no selection, when the node's category was not found among its
            // categories.
            propertyCategoryItem =
                new PropertyItemControls.PropertyItems.PropertyCategoryItem(title
                , selectedCategoryIndex, categoryList);

            //stop search flag
            //QKB custom editor need not the stop search flag 
            if (Definition.DefType != Unity.QualityKnowledgeBases.Objects.QKBDefinitionTypes.QKBCustom)
            {
                // Only non-custom definitions get this item; for custom ones SaveAll keeps the
                // node's stored stop flag.
                this.propertyIsStopSearchItem =
                    new PropertyItemControls.PropertyItems.PropertyBooleanItem(
                        Properties.Resources.DefinitionNodePropertyViewStopSearchLabel
                        , node.GetStopFlag());
                AddPropertyItemWithHandler(propertyIsStopSearchItem, SaveAll, "Value");
            }

            // The order of Add calls sets display order: stop-search flag, separator, category,
            // then likelihood.
            AddSeparator();
            AddPropertyItemWithHandler(propertyCategoryItem, SaveAll, "SelectedIndex");

            // The likelihood item exists only when the node uses likelihoods.
            if (this.propertyLikelihoodItem != null)
            {
                AddPropertyItemWithHandler(propertyLikelihoodItem, SaveAll, "SelectedIndex");
            }
        }

        /// <summary>
        /// Validates the changes and raises an event if errors are found.
        /// </summary>
        public override bool ValidateChanges()
        {
            bool ret = false;

            // The do/while(false) block lets each failed check break out with ret still false, so
            // only the first failing check sets ValidationErrorMSG.
            do
            {
                // Base validation failing ends the check here, without touching the message.
                if (!base.ValidateChanges())
                {
                    break;
                }
                var selectedIndex = (int)propertyCategoryItem.SelectedIndex;
                // -1 means no category chosen; the message uses the category or gender wording to
                // match the label.
                if (selectedIndex <= -1)
                {
                    ValidationErrorMSG = node.UsesLikelihoods() ?
                        Properties.Resources.DefinitionEditorErrorMsgNoCategory : Properties.Resources.DefinitionEditorErrorMsgNoGender;
                    break;
                }

                // An entry whose abbreviation is null or empty is rejected with the likelihood
                // message.
                if (string.IsNullOrEmpty(categoryList[selectedIndex].Abbreviation))
                {
                    ValidationErrorMSG = Properties.Resources.DefinitionEditorErrorMsgNoLikelihood;
                    break;
                }

                // Likelihood is required only when that item exists.
                if (propertyLikelihoodItem != null && propertyLikelihoodItem.SelectedIndex <= -1)
                {
                    ValidationErrorMSG = Properties.Resources.DefinitionEditorErrorMsgNoLikelihood;
                    break;
                }

                // Reached only when every check above passed.
                ret = true;

            } while (false);

            return ret;
        }
        protected override void UpdateLibrary()
        {
            // A library change is saved with all the other fields, and only after validation.
            SaveAll();
        }
        protected override string GetLibrary()
        {
            return node.GetLibrary();
        }
        /// <summary>
        /// Loads all the categories.
        /// </summary>
        private void LoadCategories()
        {
            var vaultShortName = propertyVaultItem.SelectedShortName;
            var selectedCategory = node.GetCategory();
            var categories = node.AllCategories();

            categoryList = new List<Objects.AbbrevDescInfo>();
            // A node category not found in the list leaves -1, so no entry is preselected.
            selectedCategoryIndex = -1;
            for (int i = 0; i < categories.GetArray().Length; i++)
            {
                categoryList.Add(new Objects.AbbrevDescInfo(
                    categories.GetArray()[i].Abbreviation,
                    categories.GetArray()[i].Description,
                    categories.GetArray()[i].LongFormat));

                // An empty node category never matches. If several entries share the abbreviation,
                // the last one wins; for abbreviations A, B, C and node category B the index is 1.
                if (!string.IsNullOrEmpty(selectedCategory) && categories.GetArray()[i].Abbreviation == selectedCategory)
                {
                    selectedCategoryIndex = i;
                }
            }
        }
        /// <summary>
        /// Saves the changes.
        /// </summary>
        private void SaveAll()
        {
            // Invalid edits are not written to the node at all.
            if (ValidateChanges())
            {
                var vaultShortName = propertyVaultItem.SelectedShortName;
                // Resolves the selected list entry back to the node's own entry by abbreviation;
                // that entry's Abbreviation is what Set receives.
                var catDesc = node.AllCategories().GetAbbreviation(
                    categoryList[propertyCategoryItem.SelectedIndex].Abbreviation);
                // A missing item or negative index gives UnsetLikelihood; otherwise the index is
                // cast to the enum, so index 2 becomes Likelihood value 2.
                var likelihood = propertyLikelihoodItem == null
                    || propertyLikelihoodItem.SelectedIndex < 0
                    ? BlueFusionPP.Likelihood.UnsetLikelihood : (BlueFusionPP.Likelihood)propertyLikelihoodItem.SelectedIndex;

                // Get the flag depends on the definition type
                bool isStop = node.GetStopFlag();

                // QKB custom editor need not the stop search flag 
                if (Definition.DefType != Unity.QualityKnowledgeBases.Objects.QKBDefinitionTypes.QKBCustom)
                {
                    // For non-custom definitions the checkbox value replaces the node's stored
                    // flag.
                    isStop = propertyIsStopSearchItem.Value;
                }

                // All four values are written in one call, so a single field change saves the
                // whole set.
                node.Set(vaultShortName, catDesc.Abbreviation, likelihood, isStop);
            }
        }
    }
}

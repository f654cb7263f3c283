/*
 * Edits a locale-guessing pattern node through a property grid. InitPropertyItems reads the node's
 * grammar, sought category, stop flag, likelihood and element flag into property items. Each of
 * those items' change handlers runs SaveAll, which writes the whole node back in one Set call. The
 * grammar is held in a field here rather than on the node, so SetLibrary and GetLibrary touch only
 * that field, and the node sees a new grammar only when SaveAll next passes it to Set. IsValid
 * asks the node itself whether it is valid and fills the missing-information and error messages
 * only while they are still empty.
 */
using System;
using FendeVel.Unity.CustomizeEditors.EventAggregationMessages;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.AssistControls;
using DotNetBlueFusionPP = FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public class NodePatternGuessLocalePM : NodePatternPMBase<DotNetBlueFusionPP.DefNodePatternGuessLocale>
    {
        PropertyCategoryItem propertySoughtCategoryItem;
        IPropertyBooleanItem propertyIsStopSearchItem;
        IPropertyStringListSelectionItem propertyLikelihoodItem;
        IPropertyApplyTypeItem propertyApplyTypeItem;

        /// <summary>
        /// Position of the node's sought category in categoryList at initialization, used as the
        /// starting selection of the sought-category item.
        /// </summary>
        int selectedSoughtCategoryIndex;

        /// <summary>
        /// Grammar name for this node, kept locally: read from the node in InitPropertyItems,
        /// replaced by SetLibrary, and written to the node only by SaveAll.
        /// </summary>
        private string grammar;

        public NodePatternGuessLocalePM(IUnityContainer container)
            : base(container)
        {

        }

        protected override void InitPropertyItems()
        {
            // Read before base.InitPropertyItems so that GetLibrary, which returns this field,
            // already yields the node's grammar if the base initialization asks for it.
            grammar = node.GetGrammar();
            base.InitPropertyItems();
            selectedSoughtCategoryIndex = GetIndexOfCategory(node.GetSoughtCategory());
            propertySoughtCategoryItem = new PropertyCategoryItem(Properties.Resources.DefinitionNodeSoughtCategoryLabel, selectedSoughtCategoryIndex, categoryList);
            // A sought category can only be chosen once a grammar is set; UpdateLibrary recomputes
            // this later from the vault selection.
            propertySoughtCategoryItem.IsEditable = !string.IsNullOrEmpty(GetLibrary());
            propertyIsStopSearchItem = new PropertyBooleanItem(Properties.Resources.DefinitionNodeStopSearchWhenMatch, node.GetStopFlag());
            // The likelihood enum value is used directly as the list index, and SaveAll casts the
            // index back, so list positions must line up with enum values; for example, a stored
            // value of 2 selects the third entry.
            propertyLikelihoodItem = PropertyItemFactory.CreateLocalePatternLikelihoodPropertyItem((int)node.GetLikelihood(), null);
            propertyApplyTypeItem = new PropertyApplyTypeItem(node.GetElementFlag(), Properties.Resources.DefinitionApplyTypePropertyTitleForPattern,
                Properties.Resources.DefinitionApplyTypePropertySubTextInPl, Properties.Resources.DefinitionApplyTypePropertyFullText);

            // Every item here, including the root category item created by the base class,
            // triggers SaveAll, so a single edit rewrites the whole node rather than one field.
            AddPropertyItemWithHandler(propertyRootCategoryItem, SaveAll, "SelectedIndex");
            AddPropertyItemWithHandler(propertySoughtCategoryItem, SaveAll, "SelectedIndex");
            AddSeparator();
            AddPropertyItemWithHandler(propertyLikelihoodItem, SaveAll, "SelectedIndex");
            AddPropertyItemWithHandler(propertyIsStopSearchItem, SaveAll, "Value");
            AddPropertyItemWithHandler(propertyApplyTypeItem, SaveAll, "IsElement");
        }

        public override bool ValidateChanges()
        {
            if (!base.ValidateChanges())
            {
                return false;
            }

            // The -1 test comes first so categoryList is indexed only when something is selected;
            // an entry with an empty abbreviation counts as no sought category.
            if (propertySoughtCategoryItem.SelectedIndex == -1 || categoryList == null || categoryList.Count <= 0 || string.IsNullOrEmpty(categoryList[propertySoughtCategoryItem.SelectedIndex].Abbreviation))
            {
                ValidationErrorMSG = Properties.Resources.DefinitionEditorErrorMsgNoSoughtCategory;
                return false;
            }
            return true;
        }

        public override bool IsValid
        {
            get
            {
                string MissingInformation1 = string.Empty;
                // GetValid reports through the ref string what the node lacks; its boolean is
                // returned unchanged, whatever happens to the messages below.
                bool IsValid1 = BFPPNode.GetValid(ref MissingInformation1);
                // Existing messages win: the node's text is copied only when no
                // missing-information message is set yet, and into the validation error only when
                // that is empty too. The node's "Grammar not selected" text is replaced by the
                // vault-field message.
                if (string.IsNullOrEmpty(this.MissingInformation))
                {
                    if (MissingInformation1.Equals("Grammar not selected"))
                        MissingInformation1 = VaultFielErrorMsg;
                    this.MissingInformation = MissingInformation1;
                    if (string.IsNullOrEmpty(ValidationErrorMSG))
                    {
                        this.ValidationErrorMSG = MissingInformation1;
                    }
                }
                return IsValid1;
            }
        }

        private void SaveAll()
        {
            // Skipped while a cascade is running and this is not its last step, so intermediate
            // states of a cascaded change are not written to the node.
            if (!IsDoInNonLastCascade)
            {
                // Falls back to the default likelihood when the item is missing or nothing is
                // selected.
                DotNetBlueFusionPP.LocalePatternLikelihood likelihood = (propertyLikelihoodItem != null && propertyLikelihoodItem.SelectedIndex != -1) ? (DotNetBlueFusionPP.LocalePatternLikelihood)propertyLikelihoodItem.SelectedIndex : DotNetBlueFusionPP.LocalePatternLikelihood.DefaultLocalePatternLikelihood;

                bool isElement = propertyApplyTypeItem.IsElement;
                bool isStopSearch = propertyIsStopSearchItem.Value;

                if (ValidateChanges())
                {
                    string grammarName = grammar;
                    string rootCategoryAbbv = null;
                    string soughtCategoryAbbv = null;
                    // With a grammar, both abbreviations are resolved again through that grammar's
                    // category dictionary; without one they come straight from the item lists, and
                    // both category items are then locked.
                    if (!string.IsNullOrEmpty(grammarName))
                    {
                        rootCategoryAbbv = node.AllCategoriesFromGrammar(grammarName).GetAbbreviation(GetNodeRootCategory()).Abbreviation;
                        soughtCategoryAbbv = node.AllCategoriesFromGrammar(grammarName).GetAbbreviation(categoryList[propertySoughtCategoryItem.SelectedIndex].Abbreviation).Abbreviation;
                    }
                    else
                    {
                        rootCategoryAbbv = propertyRootCategoryItem.Items[propertyRootCategoryItem.SelectedIndex].Abbreviation;
                        soughtCategoryAbbv = propertySoughtCategoryItem.Items[propertySoughtCategoryItem.SelectedIndex].Abbreviation;
                        propertyRootCategoryItem.IsEditable = propertySoughtCategoryItem.IsEditable = false;
                    }

                    // Set runs only when both abbreviations were resolved.
                    if (rootCategoryAbbv != null && soughtCategoryAbbv != null)
                    {
                        node.Set(grammarName, rootCategoryAbbv, soughtCategoryAbbv, isElement, likelihood, isStopSearch);
                    }
                }
                else if (ValidateVaultFiel())
                {
                    // Validation failed but the vault field is valid: what is selected is saved,
                    // with an empty string for any category left unselected.
                    string rootCategoryAbbv = "";
                    string soughtCategoryAbbv = "";

                    if (propertyRootCategoryItem.SelectedIndex != -1)
                    {
                        rootCategoryAbbv = propertyRootCategoryItem.Items[propertyRootCategoryItem.SelectedIndex].Abbreviation;
                    }
                    if (propertySoughtCategoryItem.SelectedIndex != -1)
                    {
                        soughtCategoryAbbv = propertySoughtCategoryItem.Items[propertySoughtCategoryItem.SelectedIndex].Abbreviation;
                    }
                    node.Set(grammar, rootCategoryAbbv, soughtCategoryAbbv, isElement, likelihood, isStopSearch);
                }
                else
                {
                    // Neither check passes: grammar and categories are cleared, while the chosen
                    // element flag, likelihood and stop flag are still saved.
                    node.Set("", "", "", isElement, likelihood, isStopSearch);
                }
            }
        }

        protected override void UpdateLibrary()
        {
            base.UpdateLibrary();
            // The sought category is editable only while the vault item has a short name selected.
            propertySoughtCategoryItem.IsEditable = !string.IsNullOrEmpty(propertyVaultItem.SelectedShortName);
        }

        protected override void UpdateCategoriesByGrammar()
        {
            base.UpdateCategoriesByGrammar();
            // The item is null until InitPropertyItems creates it, so a category refresh before
            // then only updates categoryList through the base.
            if (propertySoughtCategoryItem != null)
            {
                propertySoughtCategoryItem.Categories = categoryList;
            }
        }

        protected override void AddChildUndoable(CategoryListUndoable undo)
        {
            // When the category list is undone or redone, this cascaded entry resets the sought
            // selection to -1, since the old index would point into a different list.
            PropertiesUndoable propUndoable = new PropertiesUndoable(propertySoughtCategoryItem);
            propUndoable.AddProperty("SelectedIndex", -1);
            undo.casCadeRedoUndoables.Add(propUndoable);
        }

        protected override void SetLibrary(string grammarName)
        {
            grammar = grammarName;
        }

        protected override string GetLibrary()
        {
            return grammar;
        }

        protected override DotNetBlueFusionPP.ParameterParseOptimization GetNodeParameters()
        {
            // This node type has no optimization parameters, and InitPropertyItems adds no
            // optimization item.
            return null;
        }

        #region AbbrevDescDictionary
        public override DotNetBlueFusionPP.AbbrevDescDictionary GetCategoriesPP()
        {
            return node.AllCategoriesFromGrammar(GetLibrary());
        }
        protected override string GetNodeRootCategory()
        {
            // Once the root category item exists, the base reads the user's current selection;
            // before that, as during initialization, the value stored on the node is used.
            if (propertyRootCategoryItem != null)
            {
                return base.GetNodeRootCategory();
            }
            else
            {
                return node.GetRootCategory();
            }
        }
        protected override string GetNodeRootCategoryFromPP()
        {
            return node.GetRootCategory();
        }
        #endregion
    }
}

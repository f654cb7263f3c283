/*
 * Edits an identification pattern node. Alongside the root and sought categories, the user picks
 * an identity from the node's identity dictionary and sets a weight, a stop flag and an element
 * flag. InitPropertyItems builds the items from the node's current values and wires them to
 * SaveAll, which validates the selection and writes the whole node in one Set call. The
 * optimization parameter goes through UpdateOptimizationParam instead. The grammar stays in a
 * local field until SaveAll stores it, and undoing a category-list change cascades into a reset of
 * the sought item's categories and selection.
 */
using System;
using System.ComponentModel;
using FendeVel.Unity.CustomizeEditors.EventAggregationMessages;
using FendeVel.Unity.CustomizeEditors.Objects;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.CustomizeEditors.AssistControls;
using DotNetBlueFusionPP = FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using System.Linq;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    public class NodePatternIdentificationPM : NodePatternPMBase<DotNetBlueFusionPP.DefNodePatternIdentification>
    {
        PropertyCategoryItem propertySoughtCategoryItem;
        PropertyCategoryItem propertyIdentityItem;
        IPropertyBooleanItem propertyIsStopSearchItem;
        PropertyIntegerItem propertyWeightItem;
        IPropertyApplyTypeItem propertyApplyTypeItem;

        /// <summary>
        /// Identity choices shown by the identity item, built once in InitPropertyItems; the item's
        /// SelectedIndex indexes into this list.
        /// </summary>
        IList<AbbrevDescInfo> identityList;

        public string Identity
        {
            // Precondition: an identity is selected, since SelectedIndex is used directly as the
            // list index.
            get { return identityList[propertyIdentityItem.SelectedIndex].Abbreviation; }
        }
        public IList<string> Identities
        {
            // Builds a new list of every identity abbreviation, in display order, on each call.
            get { return identityList.Select(item => item.Abbreviation).ToList(); }
        }

        int selectedSoughtCategoryIndex;

        private string grammar;

        public NodePatternIdentificationPM(IUnityContainer container)
            : base(container)
        {

        }

        protected override void InitPropertyItems()
        {
            // Read before base.InitPropertyItems so that GetLibrary, which returns this field,
            // already yields the node's grammar during base initialization.
            grammar = node.GetGrammar();
            base.InitPropertyItems();
            selectedSoughtCategoryIndex = GetIndexOfCategory(node.GetSoughtCategory());
            propertySoughtCategoryItem = new PropertyCategoryItem(Properties.Resources.DefinitionNodeSoughtCategoryLabel, selectedSoughtCategoryIndex, categoryList);
            propertySoughtCategoryItem.IsEditable = !string.IsNullOrEmpty(GetLibrary());

            string identityAbbr = node.GetIdentity();
            DotNetBlueFusionPP.AbbrevDescDictionary defs = node.AllIdentities();

            // Index of the first entry whose abbreviation equals the node's identity; it stays -1
            // when there is no match, which leaves the identity item without a selection.
            int selectedIdentityIndex = -1;
            for (int i = 0; i < defs.Count; i++)
            {
                if (defs[i].Abbreviation == identityAbbr)
                {
                    selectedIdentityIndex = i;
                    break;
                }
            }
            // The index found in defs is applied to identityList, so the factory's list has to
            // keep the dictionary's order for the selection to match.
            identityList = PropertyItemFactory.GetAbbrevDescInfoListFromAbbrevDescDictionaryPP(defs, identityAbbr);
            propertyIdentityItem = new PropertyCategoryItem(Properties.Resources.DefinitionNodeIdentityLabel, selectedIdentityIndex, identityList);

            propertyIsStopSearchItem = new PropertyBooleanItem(Properties.Resources.DefinitionNodeStopSearchWhenMatch, node.GetStopFlag());
            // The weight goes through its string form into an int; if parsing fails, TryParse
            // leaves weight1 at 0, so the item starts at 0.
            int weight1 = 0;
            int.TryParse(node.GetWeight().ToString(), out weight1);
            propertyWeightItem = new PropertyIntegerItem(Properties.Resources.DefinitionNodePatternWeightLabel, weight1, 100, 1);
            propertyApplyTypeItem = new PropertyApplyTypeItem(node.GetElementFlag(), Properties.Resources.DefinitionApplyTypePropertyTitleForPattern,
                Properties.Resources.DefinitionApplyTypePropertySubTextInPl, Properties.Resources.DefinitionApplyTypePropertyFullText);


            // Every edit to these items rewrites the whole node through SaveAll.
            AddPropertyItemWithHandler(propertyRootCategoryItem, SaveAll, "SelectedIndex");
            AddPropertyItemWithHandler(propertySoughtCategoryItem, SaveAll, "SelectedIndex");
            AddPropertyItemWithHandler(propertyIdentityItem, SaveAll, "SelectedIndex");
            AddSeparator();
            AddPropertyItemWithHandler(propertyWeightItem, SaveAll, "Value");
            AddPropertyItemWithHandler(propertyIsStopSearchItem, SaveAll, "Value");
            AddPropertyItemWithHandler(propertyApplyTypeItem, SaveAll, "IsElement");
            AddSeparator();
            // The optimization parameter is saved on its own through UpdateOptimizationParam, and
            // UpdateOPStatus then sets its initial status.
            AddPropertyItemWithHandler(propertyOptimizationParamItem, UpdateOptimizationParam, "Value");
            UpdateOPStatus();
        }

        public override bool ValidateChanges()
        {
            if (!base.ValidateChanges())
            {
                return false;
            }
            // The sought category is checked before the identity, so when both are missing only
            // the sought-category message is reported.
            if (propertySoughtCategoryItem.SelectedIndex == -1 || string.IsNullOrEmpty(categoryList[propertySoughtCategoryItem.SelectedIndex].Abbreviation))
            {
                ValidationErrorMSG = Properties.Resources.DefinitionEditorErrorMsgNoSoughtCategory;
                return false;
            }
            if (propertyIdentityItem.SelectedIndex == -1 || string.IsNullOrEmpty(identityList[propertyIdentityItem.SelectedIndex].Abbreviation))
            {
                ValidationErrorMSG = Properties.Resources.DefinitionEditorErrorMsgNoIdentityCategory;
                return false;
            }
            return true;
        }

        protected override void UpdateLibrary()
        {
            base.UpdateLibrary();
            // The sought category is editable only while the vault item has a short name selected.
            propertySoughtCategoryItem.IsEditable = !string.IsNullOrEmpty(propertyVaultItem.SelectedShortName);
        }

        protected override void AddChildUndoable(CategoryListUndoable undo)
        {
            PropertiesUndoable propUndoable = new PropertiesUndoable(propertySoughtCategoryItem);

            // Starts empty, so with no vault short name selected the recorded category list is
            // empty.
            IList<AbbrevDescInfo> categoryItems = new List<AbbrevDescInfo>();
            if (!string.IsNullOrEmpty(propertyVaultItem.SelectedShortName))
            {
                categoryItems = node.AllCategoriesFromGrammar(propertyVaultItem.SelectedShortName).Select(item => new AbbrevDescInfo(item.Abbreviation, item.Description, item.LongFormat)).ToList();
            }
            // Records the categories of the currently selected grammar together with a copy of the
            // current items; the copy keeps the recorded list unaffected by later changes to
            // Items.
            propUndoable.AddProperty("Categories", (object)categoryItems, new List<AbbrevDescInfo>(propertySoughtCategoryItem.Items));

            // The sought selection is reset to -1 in the same cascade, since an old index would
            // point into a different list.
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
            // These parameters back the optimization item added in InitPropertyItems.
            return node.GetParameters();
        }

        #region AbbrevDescDictionary

        public override DotNetBlueFusionPP.AbbrevDescDictionary GetCategoriesPP()
        {
            return node.AllCategoriesFromGrammar(GetLibrary());
        }
        protected override string GetNodeRootCategory()
        {
            // Once the root category item exists, the base reads the current selection; before
            // that the value stored on the node is used.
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

        public override bool IsValid
        {
            get
            {
                bool IsValid1;
                string MissingInformation1 = string.Empty;
                IsValid1 = BFPPNode.GetValid(ref MissingInformation1);
                // An existing missing-information message makes this property false even when the
                // node reports itself valid; otherwise the node's messages are copied as in the
                // locale-guessing editor.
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
                else
                    IsValid1 = false;
                return IsValid1;
            }
        }

        private void SaveAll()
        {
            // Skipped while a cascade is running and this is not its last step, so intermediate
            // states are not written to the node.
            if (!IsDoInNonLastCascade)
            {
                bool isElement = propertyApplyTypeItem.IsElement;
                bool isStopSearch = propertyIsStopSearchItem.Value;
                // Read as an int here and cast to uint for each Set call below.
                int weight = propertyWeightItem.Value;

                if (ValidateChanges())
                {
                    string grammarName = grammar;
                    // Resolves the chosen identity through the node's own identity dictionary;
                    // ValidateChanges has already ensured a selection with a non-empty
                    // abbreviation.
                    DotNetBlueFusionPP.AbbrevDesc identityAbbv = node.AllIdentities().GetAbbreviation(identityList[propertyIdentityItem.SelectedIndex].Abbreviation);
                    string rootCategoryAbbv = null;
                    string soughtCategoryAbbv = null;
                    // With a grammar, both category abbreviations are resolved through its
                    // dictionary; without one they come from the item lists, and both category
                    // items are locked.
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

                    // Set runs only when both category abbreviations were resolved.
                    if (rootCategoryAbbv != null && soughtCategoryAbbv != null)
                    {
                        node.Set(grammarName, rootCategoryAbbv, soughtCategoryAbbv, isElement, identityAbbv.Abbreviation, (uint)weight, isStopSearch);
                    }

                }
                else
                {
                    // Failures while saving a partial or cleared node are logged and shown to the
                    // user instead of leaving the change handler.
                    try
                    {
                        if (ValidateVaultFiel())
                        {
                            // Validation failed but the vault field is valid: whatever is selected
                            // is saved, with empty strings for unselected categories.
                            string rootCategoryAbbv = "";
                            string soughtCategoryAbbv = "";
                            DotNetBlueFusionPP.AbbrevDesc identityAbbv = null;

                            if (propertyRootCategoryItem.SelectedIndex != -1)
                            {
                                rootCategoryAbbv = propertyRootCategoryItem.Items[propertyRootCategoryItem.SelectedIndex].Abbreviation;
                            }
                            if (propertySoughtCategoryItem.SelectedIndex != -1)
                            {
                                soughtCategoryAbbv = propertySoughtCategoryItem.Items[propertySoughtCategoryItem.SelectedIndex].Abbreviation;
                            }
                            if (propertyIdentityItem.SelectedIndex != -1)
                            {
                                identityAbbv = node.AllIdentities().GetAbbreviation(identityList[propertyIdentityItem.SelectedIndex].Abbreviation);
                            }
                            // An unselected identity is stored as an empty string.
                            node.Set(grammar, rootCategoryAbbv, soughtCategoryAbbv, isElement, identityAbbv != null ? identityAbbv.Abbreviation : "", (uint)weight, isStopSearch);
                        }
                        else
                        {
                            // No valid vault field: grammar, categories and identity are cleared,
                            // while weight and flags are still saved.
                            node.Set("", "", "", isElement, "", (uint)weight, isStopSearch);
                        }
                    }
                    catch (Exception e)
                    {
                        log.Error(e);
                        svcError.PromptException(Properties.Resources.DefinitionEditorErrorTitle,
                            Properties.Resources.DefinitionEditorErrorMsgFailToSaveAllForNodePatternIdentification, e, System.Windows.MessageBoxButton.OK);
                    }
                }
            }
        }
    }
}

/*
 * Presents a token combination rule node as editable property items and writes edits back to the
 * node. InitPropertyItems reads the node's used flag, conditions, actions, sensitivity bounds and
 * weight, and registers a handler for each item. Each handler goes through an Update method that
 * writes to the node only when base.ValidateChanges passes. The used flag decides whether the
 * other four items can be edited. Conditions and actions are rebuilt in full from their item lists
 * whenever those lists change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using System.Collections.Specialized;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Windows.Input;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using FendeVel.Unity.CustomizeEditors.Objects;
using Microsoft.Practices.Composite.Presentation.Events;
using FendeVel.Unity.CustomizeEditors.Globals;
using FendeVel.Unity.CustomizeEditors.Properties;


namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    using Resources = FendeVel.Unity.CustomizeEditors.Properties.Resources;
    public class NodeTokenCombRulePM : NodePMBase<DefNodeTokenCombRule>
    {
        IPropertyBooleanItem propertyIsEnableItem;
        PropertyConditionsItem propertyConditionsItem;
        PropertyActionsItem propertyActionsItem;
        PropertySensitivityRangeItem propertySensitivityRangeItem;
        PropertyDoubleItem propertyWeightItem;

        AbbrevDescDictionary categoriesListPP;
        IList<ConditionInfo> conditionInfoList;

        public NodeTokenCombRulePM(IUnityContainer container)
            : base(container)
        {
            this.CanRemove = true;
        }

        protected override void InitPropertyItems()
        {
            #region Init Property Items

            // Starts as true and is passed by ref so GetUsed can fill it.
            bool isUsed = true;
            node.GetUsed(ref isUsed);
            propertyIsEnableItem = new PropertyBooleanItem(Resources.DefinitionNodeTokenCombRuleUsedLabel, isUsed);

            // Conditions
            conditionInfoList = new List<ConditionInfo>();
            categoriesListPP = node.AllCategories();

            foreach (Condition condition in node.Conditions())
            {
                // Looks up each condition's abbreviation in the node's category dictionary, only
                // so the item can show a description beside it.
                string description = categoriesListPP.GetAbbreviationDescription(condition.abbr);
                // The likelihood is stored as an int here, and UpdateConditions casts it back to
                // Likelihood, so the int must stay a valid enum value.
                conditionInfoList.Add(new ConditionInfo(condition.token, condition.abbr, description, (int)condition.like, condition.negate));
            }

            // Both the conditions item and the actions item use this token list as their choices.
            IList<string> tokenList = node.AllTokens().Cast<string>().ToList();
            propertyConditionsItem = new PropertyConditionsItem(Resources.DefinitionNodeTokenCombRuleConditionsLabel,
                                                                conditionInfoList, tokenList,
                                                                PropertyItemFactory.GetAbbrevDescInfoListFromPP(categoriesListPP),
                                                                OnConditionItemsCollectionChanged);

            // Actions
            IDictionary<string, string> actionDic = node.Actions();
            IList<KeyValuePair<string, string>> actionInfoList = new List<KeyValuePair<string, string>>();
            // Looping over tokenList rather than actionDic keeps actions in token order and skips
            // any action key that is not a token: tokens [A, B, C] with actions {C: x, A: ""} give
            // [(A, None), (C, x)].
            foreach (string tok in tokenList)
            {
                string cat;

                if (actionDic.TryGetValue(tok, out cat))
                {
                    // An empty category is shown as NoneItem, and UpdateActions turns NoneItem
                    // back into an empty string.
                    actionInfoList.Add(new KeyValuePair<string, string>(tok, string.IsNullOrEmpty(cat) ? Resources.NoneItem : cat));
                }
            }

            propertyActionsItem = new PropertyActionsItem(Resources.DefinitionNodeTokenCombRuleActionsLabel,
                                                          actionInfoList, tokenList,
                                                          OnActionItemsCollectionChanged);

            // Sensitivity
            uint likelihoodLowBound = 0, likelihoodHighBound = 0;
            node.GetSensitivities(ref likelihoodLowBound, ref likelihoodHighBound);
            // The uint bounds are cast to int for the item, high bound first and then low, with no
            // label; UpdateSens casts MaxValue and MinValue back to uint.
            propertySensitivityRangeItem = new PropertySensitivityRangeItem(null, (int)likelihoodHighBound, (int)likelihoodLowBound);

            // Weight
            double weight = 0.0d;
            node.GetWeight(ref weight);
            propertyWeightItem = new PropertyDoubleItem(Resources.DefinitionNodeTokenCombRuleWeightLabel, weight);

            #endregion

            #region Set Property Item Collection
            AddPropertyItemWithHandler(propertyIsEnableItem, UpdateIsEnable, "Value");

            AddSeparator();

            AddPropertyItemWithHandler(propertyWeightItem, UpdateWeight, "Value");
            // The sensitivity handler runs when either end of the range changes.
            AddPropertyItemWithHandler(propertySensitivityRangeItem, UpdateSens, "MaxValue", "MinValue");

            AddSeparator();

            // These two items take no handler here because their collection-change callbacks were
            // passed to their constructors.
            AddPropertyItemWithHandler(propertyConditionsItem);
            AddPropertyItemWithHandler(propertyActionsItem);
            #endregion

            // Runs once after loading so the editability of the other items matches the loaded
            // flag. Validation has to pass for this to happen.
            UpdateIsEnable();
        }

        public override bool ValidateChanges()
        {
            if (!base.ValidateChanges())
                return false;

            // Check CombRule
            bool valid = true;

            // Checks the node's stored conditions, not the property items, so it sees what the
            // Update methods last wrote.
            IList<string> invalidList = CheckCategories(ref valid);

            if (!valid)
                MissingInformation = ValidationErrorMSG = string.Format("Invalid categories: '{0}'.", string.Join("', '", invalidList.ToArray()));

            return valid;
        }

        #region Private Methods

        private IList<string> CheckCategories(ref bool isValid)
        {
            isValid = true;

            IList<string> invalidList = new List<string>();

            // Reloads the category dictionary, so categories changed since InitPropertyItems are
            // taken into account.
            categoriesListPP = node.AllCategories();
            foreach (Condition condition in node.Conditions())
            {
                // An abbreviation the dictionary does not know is invalid. The Contains check
                // lists each bad abbreviation only once.
                if (categoriesListPP.GetAbbreviation(condition.abbr) == null && !invalidList.Contains(condition.abbr))
                {
                    isValid = false;
                    invalidList.Add(condition.abbr);
                }
            }

            return invalidList;
        }

        /// <summary>
        /// Writes conditions back only on Add with new items, Remove with at least one old item, or
        /// Replace. Move and Reset leave the node unchanged.
        /// </summary>
        void OnConditionItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (base.ValidateChanges())
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    if (e.NewItems != null)
                    {
                        UpdateConditions();
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    if (e.OldItems != null && e.OldItems.Count > 0)
                    {
                        UpdateConditions();
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    UpdateConditions();
                }
            }
        }

        /// <summary>
        /// Uses the same rules as the condition callback, but rebuilds the actions.
        /// </summary>
        void OnActionItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (base.ValidateChanges())
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    if (e.NewItems != null)
                    {
                        UpdateActions();
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    if (e.OldItems != null && e.OldItems.Count > 0)
                    {
                        UpdateActions();
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Replace)
                {
                    UpdateActions();
                }
            }
        }

        private void UpdateIsEnable()
        {
            // Uses the base check and not the override, so invalid categories do not stop edits
            // from being saved.
            if (base.ValidateChanges())
            {
                node.SetUsed(propertyIsEnableItem.Value);

                // change isEnable of other fields
                propertyConditionsItem.IsEditable = propertyIsEnableItem.Value;
                propertyActionsItem.IsEditable = propertyIsEnableItem.Value;

                propertySensitivityRangeItem.IsEditable = propertyIsEnableItem.Value;
                propertyWeightItem.IsEditable = propertyIsEnableItem.Value;
            }
        }

        void UpdateConditions()
        {
            if (base.ValidateChanges())
            {
                // Builds a fresh list in item order and replaces all of the node's conditions with
                // it.
                List<Condition> conditionList = new List<Condition>();
                foreach (ConditionInfo conditionInfo in propertyConditionsItem.Items)
                {
                    conditionList.Add(new Condition(conditionInfo.Token, conditionInfo.Abbr, (Likelihood)conditionInfo.Likelihood, conditionInfo.Negate));
                }
                node.Conditions(conditionList);
            }
        }

        void UpdateActions()
        {
            if (base.ValidateChanges())
            {
                IDictionary<string, string> actionDic = new Dictionary<string, string>();
                foreach (KeyValuePair<string, string> actionInfo in propertyActionsItem.Items)
                {
                    // Dictionary.Add throws ArgumentException if the same token appears twice in
                    // the list.
                    actionDic.Add(actionInfo.Key, actionInfo.Value == Resources.NoneItem ? string.Empty : actionInfo.Value);
                }
                node.Actions(actionDic);
            }
        }

        void UpdateSens()
        {
            if (base.ValidateChanges())
            {
                // The node receives the maximum first and then the minimum.
                node.SetSensitivities((uint)propertySensitivityRangeItem.MaxValue, (uint)propertySensitivityRangeItem.MinValue);
            }
        }

        void UpdateWeight()
        {
            if (base.ValidateChanges())
            {
                // Writes the weight value straight to the node, guarded by the base check.
                node.SetWeight(propertyWeightItem.Value);
            }
        }

        #endregion
    }
}

/*
 * Exposes a token-combination-rule group node in the property view through two items: an integer
 * default rule weight and a combined rules item with Defined and Applied flags. InitPropertyItems
 * builds both from the node's current values. Each item's property changes go to one of three
 * handlers that write straight back to the node. The flags are stored inverted on the node:
 * Defined means not SkipDefaultRule and Applied means not SkipDefaultIfRuleApplied.
 */
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using BFPP = FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Controls;
using FendeVel.Unity.CustomizeEditors.Utils;
using FendeVel.Unity.Common.Undo;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class GroupTokenCombRulePM : GroupNodePMBase<BFPP.GroupTokenCombRule>
  {
    #region :: Private Members ::
    private IPropertyIntegerItem propertyIntegerItem;
    private PropertyTokenCombinationRulesItem propertyTokenCombinationRulesItem;
    #endregion

    public GroupTokenCombRulePM(IUnityContainer container)
      : base(container)
    {
    }

    #region :: Protected Methods ::
    protected override void InitPropertyItems()
    {
      //
      // Default rule weight.
      //
      propertyIntegerItem = new PropertyIntegerItem(
        Properties.Resources.DefinitionNodeTokenCombRuleDefaultRuleWeight,
        (int)node.GetDefaultRuleWeight());
      // UpdateWeight runs only when the item's Value property changes.
      AddPropertyItemWithHandler(
        propertyIntegerItem, 
        UpdateWeight, 
        new string[] { "Value" });
      
      //
      // Token combination rules.
      //
      bool isApplyRuleDefined = !node.GetSkipDefaultRule();
      bool isRuleApplied = !node.GetSkipDefaultIfRuleApplied();
      propertyTokenCombinationRulesItem = new PropertyTokenCombinationRulesItem(isApplyRuleDefined, isRuleApplied);
      properties.Add(propertyTokenCombinationRulesItem);
      // Two handlers share one event and each is filtered by property name, so a Defined change
      // and an Applied change update different node flags.
      propertyTokenCombinationRulesItem.PropertyChanged += new QuickPropertyChangeHandler(UpdateIsSkipRule, new string[] { "Defined" }).Handler;
      propertyTokenCombinationRulesItem.PropertyChanged += new QuickPropertyChangeHandler(UpdateIsSkipIfRuleApplied, new string[] { "Applied" }).Handler;

      // With no child nodes the rules item is made non-editable.
      if (node.GetNodes().Count == 0)
      {
        propertyTokenCombinationRulesItem.IsEditable = false;
      }
    }

    /// <summary>
    /// To update IsSkipDefaultRule.
    /// </summary>
    void UpdateIsSkipRule()
    {
      // Turning Defined off also forces Applied to false. The chain undoable is applied at once
      // through Redo and then recorded, so one undo restores it. When undo is disabled this step
      // is skipped and Applied keeps its value.
      if ((mgrUndo.IsEnabled) && (propertyTokenCombinationRulesItem.Defined == false))
      {
        PropertyChainUndoable undoToken = new PropertyChainUndoable(propertyTokenCombinationRulesItem, 
          "Applied", false);
        undoToken.Redo();
        mgrUndo.AddUndoable(undoToken);
      }
      node.SetSkipDefaultRule(!propertyTokenCombinationRulesItem.Defined);
    }

    /// <summary>
    /// To update IsSkipDefaultIfRuleApplied.
    /// </summary>
    void UpdateIsSkipIfRuleApplied()
    {
      node.SetSkipDefaultIfRuleApplied(!propertyTokenCombinationRulesItem.Applied);
    }
    
    /// <summary>
    /// To update DefaultRuleWeight.
    /// </summary>
    void UpdateWeight()
    {
      // The weight is cast to uint because the node stores it unsigned.
      node.SetDefaultRuleWeight((uint)propertyIntegerItem.Value);
    }
    #endregion
  }
}

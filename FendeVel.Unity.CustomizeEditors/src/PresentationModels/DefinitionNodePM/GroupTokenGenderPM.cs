/*
 * Presents a gender token branch group. It supplies the Use flag texts and reads and writes that
 * flag on the node. After the base builds its items, the Use flag is locked when the node reports
 * it cannot be set. A failure while setting the flag is shown to the user and logged, not
 * propagated.
 */
using System;
using BFPP = FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.Controls;
using System.Windows;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class GroupTokenGenderPM : GroupTokenBranchPMBase<BFPP.GroupTokenGender>
  {
    public GroupTokenGenderPM(IUnityContainer container)
      : base(container)
    {
    }

    protected override void InitPropertyItems()
    {
      base.InitPropertyItems();

      //
      // is or set can edit the "USE" property, while the gender dictionary can't be loaded completely.
      //
      if (false == node.CanSetUsed())
      {
        CanSetUsedFlag = false;
      }
    }

    protected override string UseTextOnPropView
    {
      get { return FendeVel.Unity.CustomizeEditors.Properties.Resources.DefinitionNodeTokenGenderUseTokenToIdentifyGender; }
    }

    protected override bool IsUsedToken
    {
      get { return node.GetUsed(); }
    }

    protected override string UsedTextInContextMenu
    {
      get { return FendeVel.Unity.CustomizeEditors.Properties.Resources.DefinitionNodeTokenGenderUseTokenToIdentifyGenderInTitleCase; }
    }

    protected override void UpdateIsUsed()
    {
      // SetUsed is called only when the item differs from the node, so a repeated notification
      // with the same value makes no node call.
      if (propertyIsUsedItem.Value != node.GetUsed())
      {
        try
        {
          node.SetUsed(propertyIsUsedItem.Value);
        }
        catch (System.Exception error)
        {
          svcError.PromptException(Properties.Resources.DefinitionEditorErrorTitle, Properties.Resources.DefinitionEditorErrorMsgFailToSetUsedFlag, error, MessageBoxButton.OK);
          log.Error("In GroupTokenGenderPM:  ---" + error.ToString());
        }
      }
    }
  }
}

/*
 * Presents a standardization token branch group, supplying the Use flag texts and copying the flag
 * to the node. A failure while setting the flag is caught, shown in a message box and logged.
 */
using System;
using Microsoft.Practices.Unity;
using BFPP = FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Controls;
using System.Windows;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class GroupTokenStandardizationPM : GroupTokenBranchPMBase<BFPP.GroupTokenStandardization>
  {
    public GroupTokenStandardizationPM(IUnityContainer container)
      : base(container)
    {
    }

    protected override string UseTextOnPropView
    {
      get { return FendeVel.Unity.CustomizeEditors.Properties.Resources.DefinitionNodeUsedWithinDefinition; }
    }

    protected override bool IsUsedToken
    {
      get { return node.GetUsed(); }
    }

    protected override string UsedTextInContextMenu
    {
      get { return FendeVel.Unity.CustomizeEditors.Properties.Resources.DefinitionNodeUsedWithinDefinitionInTitleCase; }
    }

    protected override void UpdateIsUsed()
    {
      // Compares first, so an unchanged value makes no node call.
      if (propertyIsUsedItem.Value != node.GetUsed())
      {
        try
        {
          node.SetUsed(propertyIsUsedItem.Value);
        }
        catch (Exception error)
        {
          svcError.PromptException(Properties.Resources.DefinitionEditorErrorTitle, Properties.Resources.DefinitionEditorErrorMsgFailToSetUsedFlag, error, MessageBoxButton.OK);
          log.Error("In GroupTokenStandardizationPM:  ---" + error.ToString());
        }
      }
    }
  }
}

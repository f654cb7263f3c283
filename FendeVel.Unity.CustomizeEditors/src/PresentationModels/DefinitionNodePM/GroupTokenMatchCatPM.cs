/*
 * Presents a match-category token branch group by supplying the Use flag texts for the property
 * view and context menu and syncing the flag with the node.
 */
using Microsoft.Practices.Unity;
using BFPP = FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Controls;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class GroupTokenMatchCatPM : GroupTokenBranchPMBase<BFPP.GroupTokenMatchCat>
  {
    public GroupTokenMatchCatPM(IUnityContainer container)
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
      get { return FendeVel.Unity.CustomizeEditors.Properties.Resources.DefinitionNodeTokenMatchCatIncludeTokenInOutputInTitleCase; }
    }

    protected override void UpdateIsUsed()
    {
      // SetUsed runs only when the item value differs from the node's current flag; exceptions are
      // not caught here.
      if (propertyIsUsedItem.Value != node.GetUsed())
      {
        node.SetUsed(propertyIsUsedItem.Value);
      }
    }
  }
}

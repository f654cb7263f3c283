/*
 * Presents a match token branch group; it supplies the property view and context menu texts for
 * the Use flag and copies flag changes to the node.
 */
using Microsoft.Practices.Unity;
using BFPP = FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Controls;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class GroupTokenMatchPM : GroupTokenBranchPMBase<BFPP.GroupTokenMatch>
  {
    public GroupTokenMatchPM(IUnityContainer container)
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
      // The node call is skipped when the flag already matches; unlike the gender and
      // standardization variants, SetUsed is not wrapped in a catch.
      if (propertyIsUsedItem.Value != node.GetUsed())
      {
        node.SetUsed(propertyIsUsedItem.Value);
      }
    }
  }
}

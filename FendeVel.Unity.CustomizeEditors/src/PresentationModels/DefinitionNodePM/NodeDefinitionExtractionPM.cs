/*
 * Presents a definition extraction header node. It shows the base header items plus a boolean for
 * putting everything into multiple tokens, which starts from the node's value and is written back
 * on each Value change. The Surface flag maps straight to the node.
 */
using System.Linq;
using BFPP = FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class NodeDefinitionExtractionPM : AbstractHeaderNodePM<BFPP.DefNodeDefinitionExtraction>
  {
    private IPropertyBooleanItem propertyIsMultiTokenItem;

    public NodeDefinitionExtractionPM(IUnityContainer container)
      : base(container)
    {
    }

    protected override void InitPropertyItems()
    {
      // Base items are added first, and the multi-token item is added after them.
      base.InitPropertyItems();

      //
      // IsMultiToken
      //
      propertyIsMultiTokenItem = new PropertyBooleanItem(
        Properties.Resources.DefinitionNodeExtractionAllIntoMultipleTokens, node.GetMultiToken());
      // Only Value changes on the item call UpdateIsMultiToken.
      AddPropertyItemWithHandler(propertyIsMultiTokenItem, UpdateIsMultiToken, new string[] { "Value" });
    }

    protected override void UpdateIsSurface()
    {
      node.SetSurface(propertyIsSurfaceItem.Value);
    }

    protected override bool GetIsSurface()
    {
      return node.GetSurface();
    }

    /// <summary>
    /// Update IsMultiToken from property window.
    /// </summary>
    void UpdateIsMultiToken()
    {
      node.SetMultiToken(propertyIsMultiTokenItem.Value);
    }
  }
}

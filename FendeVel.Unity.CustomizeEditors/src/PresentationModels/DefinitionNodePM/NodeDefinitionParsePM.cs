/*
 * Presents a definition parse header node; it adds no items of its own and only maps the base
 * Surface flag to the node's getter and setter.
 */
using Microsoft.Practices.Unity;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using BFPP = FendeVel.BlueFusionPP;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class NodeDefinitionParsePM : AbstractHeaderNodePM<BFPP.DefNodeDefinitionParse>
  {
    public NodeDefinitionParsePM(IUnityContainer container)
      : base(container)
    {
    }

    protected override void UpdateIsSurface()
    {
      node.SetSurface(propertyIsSurfaceItem.Value);
    }

    protected override bool GetIsSurface()
    {
      return node.GetSurface();
    }
  }
}

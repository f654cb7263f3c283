/*
 * Presents a definition case header node, mapping the base header's Surface flag directly to the
 * node's surface getter and setter.
 */
using BFPP = FendeVel.BlueFusionPP;
using Microsoft.Practices.Unity;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class NodeDefinitionCasePM : AbstractHeaderNodePM<BFPP.DefNodeDefinitionCase>
  {
    public NodeDefinitionCasePM(IUnityContainer container)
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

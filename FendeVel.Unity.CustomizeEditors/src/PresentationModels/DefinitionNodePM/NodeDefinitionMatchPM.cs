/*
 * Presents a definition match header node. It shows the base header items plus a boolean for
 * weighting scores by sensitivity, which is read from the node and written back on each Value
 * change. The Surface flag maps straight to the node.
 */
using Microsoft.Practices.Unity;
using BFPP = FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class NodeDefinitionMatchPM : AbstractHeaderNodePM<BFPP.DefNodeDefinitionMatch>
  {
    private IPropertyBooleanItem propertyWeightSensItem;

    public NodeDefinitionMatchPM(IUnityContainer container)
      : base(container)
    {
    }

    protected override void InitPropertyItems()
    {
      base.InitPropertyItems();

      // weight score by sensitivity.
      propertyWeightSensItem = new PropertyBooleanItem(
        Properties.Resources.DefinitionNodeDefMatchWeightScoresBySensitivity,
        node.GetWeightScoreBySensitivity());
      // UpdateIsChecked sets the sensitivity flag and is called only for Value changes.
      AddPropertyItemWithHandler(propertyWeightSensItem, UpdateIsChecked, new string[] { "Value" });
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
    /// Update DefNode IsChecked.
    /// </summary>
    void UpdateIsChecked()
    {
      // Writes unconditionally, with no comparison against the node first.
      node.SetWeightScoreBySensitivity(propertyWeightSensItem.Value);
    }
  }
}

/*
 * Presents a guess-locale header node. It shows the base header items plus a boolean for choosing
 * the last locale when none scores, which is read from and written to the node's force-choice
 * flag. The Surface flag maps straight to the node.
 */
using Microsoft.Practices.Unity;
using BFPP = FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.PropertyItemControls.PropertyItems;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class NodeDefinitionGuessLocalePM : AbstractHeaderNodePM<BFPP.DefNodeDefinitionGuessLocale>
  {
    //
    // ITEMs that appeared except the locales.
    //
    IPropertyBooleanItem propertyIsForceChoiceItem;

    public NodeDefinitionGuessLocalePM(IUnityContainer container)
      : base(container)
    {
    }

    protected override void InitPropertyItems()
    {
      base.InitPropertyItems();

      propertyIsForceChoiceItem = new PropertyBooleanItem(
        Properties.Resources.DefinitionNodeGuessLocaleSelectLastLocaleIfNoScore,
        node.GetForceChoice());
      // UpdateIsUsed is the handler for the force-choice flag.
      AddPropertyItemWithHandler(propertyIsForceChoiceItem, UpdateIsUsed, new string[] { "Value" });
    }

    protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only forwards to the base handler.
      base.OnPropertyChanged(sender, e);
    }

    protected override void UpdateIsSurface()
    {
      node.SetSurface(propertyIsSurfaceItem.Value);
    }

    protected override bool GetIsSurface()
    {
      return node.GetSurface();
    }

    #region :: Undo-Redo ::

    private void UpdateIsUsed()
    {
      // The write happens only when the value actually differs from the node.
      if (propertyIsForceChoiceItem.Value != node.GetForceChoice())
      {
        node.SetForceChoice(propertyIsForceChoiceItem.Value);
      }
    }
    #endregion
  }
}

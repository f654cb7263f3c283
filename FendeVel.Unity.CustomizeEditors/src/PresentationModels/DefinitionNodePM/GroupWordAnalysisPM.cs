/*
 * Presents a word-analysis group that has a Used flag, supplying its texts for the property view
 * and context menu and copying the flag to the node.
 */
using Microsoft.Practices.Unity;
using BFPP = FendeVel.BlueFusionPP;
using FendeVel.Unity.CustomizeEditors.Controls;
using System.Windows;
using System.ComponentModel;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class GroupWordAnalysisPM : GroupWithUsedFlagPMBase<BFPP.GroupWordAnalysis>
  {
    public GroupWordAnalysisPM(IUnityContainer container)
      : base(container)
    {
    }

    /// <summary>
    /// To do action while group used is changed, to update the property view.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Ignores the sender and property name: every change triggers a reload request with false,
      // and the base handler is not called.
      FireRequireReloadEvent(false);
    }

    protected override string UseTextOnPropView
    {
      get { return Properties.Resources.DefinitionNodeGroupWordAnalysisUsePattern; }
    }

    protected override bool IsUsedToken
    {
      get { return node.GetUsed(); }
    }

    protected override string UsedTextInContextMenu
    {
      get { return Properties.Resources.DefinitionNodeGroupWordAnalysisUsePatternInTitleCase; }
    }

    protected override void UpdateIsUsed()
    {
      // Writes to the node only when the item value differs from the node's current flag.
      if (propertyIsUsedItem.Value != node.GetUsed())
      {
        node.SetUsed(propertyIsUsedItem.Value);
      }
    }
  }
}

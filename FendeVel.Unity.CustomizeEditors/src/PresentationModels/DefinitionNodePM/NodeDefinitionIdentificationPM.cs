/*
 * Adapts the shared value-and-description definition editor to identity values. It gives the base
 * the node's identity value list, the identity length limit and the duplicate, missing and removal
 * messages, and sets the display name at construction. The Surface flag maps straight to the node.
 */
using Microsoft.Practices.Unity;
using BFPP = FendeVel.BlueFusionPP;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class NodeDefinitionIdentificationPM : AbstractNodeDefinitionWithValueDescPMBase<BFPP.DefNodeDefinitionIdentification>
  {
    public NodeDefinitionIdentificationPM(IUnityContainer container)
      : base(container)
    {
      // Set after the base constructor has run, so this value is the one in place once
      // construction finishes.
      Name = FendeVel.Unity.CustomizeEditors.Properties.Resources.DefinitionNodeNameIdentificationAnalysis;
    }

    #region :: Functions and Properties for actions of IsSurface ::
    protected override void UpdateIsSurface()
    {
      node.SetSurface(propertyIsSurfaceItem.Value);
    }

    protected override bool GetIsSurface()
    {
      return node.GetSurface();
    }
    #endregion

    #region :: Relative that can be overridden ::
    protected override BFPP.ParameterEntityValues GetEntityVaules()
    {
      return node.GetIdentityValues();
    }

    protected override string ValidationUniquenessErrorMSGForEntityValue
    {
      get { return Properties.Resources.DefinitionEditorErrorMsgDupedIdentityName; }
    }

    protected override int ValueMaxLength
    {
      // Entered identity values are limited by this length constant.
      get { return BFPP.Constants.MAX_CHARS_IDENTITY; }
    }

    protected override string ValidationErrorMSGForEntityValue
    {
      get { return Properties.Resources.DefinitionEditorErrorMsgNotExistIdentity; }
    }

    protected override string ConfirmationCaption
    {
      get { return FendeVel.Unity.CustomizeEditors.Properties.Resources.DefinitionEditorDeleteTitle; }
    }

    protected override string ConfirmationText
    {
      get { return FendeVel.Unity.CustomizeEditors.Properties.Resources.DefinitionEditorWarningMsgForRemoveIdentity; }
    }
    #endregion
  }
}

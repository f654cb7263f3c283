/*
 * Adapts the shared value-and-description definition editor to gender values. It supplies the
 * node's gender value list, the maximum abbreviation length, the messages for duplicate or missing
 * genders and the text for confirming a removal. The Surface flag maps straight to the node.
 */
using Microsoft.Practices.Unity;
using BFPP = FendeVel.BlueFusionPP;

namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class NodeDefinitionGenderPM : AbstractNodeDefinitionWithValueDescPMBase<BFPP.DefNodeDefinitionGender>
  {
    public NodeDefinitionGenderPM(IUnityContainer container)
      : base(container)
    {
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
      // Source collection for the base editor's value entries.
      return node.GetGenderValues();
    }

    protected override string ValidationUniquenessErrorMSGForEntityValue
    {
      get { return Properties.Resources.DefinitionEditorErrorMsgDupedGenderName; }
    }

    protected override int ValueMaxLength
    {
      // The length limit comes from the gender abbreviation constant.
      get { return BFPP.Constants.MAX_CHARS_GENDER_ABBREV; }
    }

    protected override string ValidationErrorMSGForEntityValue
    {
      get { return Properties.Resources.DefinitionEditorErrorMsgNotExistGender; }
    }

    protected override string ConfirmationCaption
    {
      get { return FendeVel.Unity.CustomizeEditors.Properties.Resources.DefinitionEditorDeleteTitle; }
    }

    protected override string ConfirmationText
    {
      get { return FendeVel.Unity.CustomizeEditors.Properties.Resources.DefinitionEditorWarningMsgForRemoveGender; }
    }
    #endregion
  }
}

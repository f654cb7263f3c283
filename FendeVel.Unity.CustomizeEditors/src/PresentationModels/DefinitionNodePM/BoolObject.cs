/*
 * Wraps a single mutable bool value in a reference-type object.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class BoolObject
  {
    public bool Value { get; set; }

    public BoolObject(bool value)
    {
      Value = value;
    }
  }
}

/*
 * Holds one test input string, fixed at construction by a private setter.
 */
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
  public class TestInputValue : ITestInputValue
  {
    public TestInputValue(string value)
    {
      Value = value;
    }

    public string Value { get; private set; }
  }
}

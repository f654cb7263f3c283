namespace FendeVel.Unity.CustomizeEditors.PresentationModels.DefinitionNodePM
{
    /// <summary>
    /// The interface for the view port of the test result view.
    /// </summary>
    public interface ITestInputValue
    {
        /// <summary>
        /// The input text, read-only, as shown in the test result view.
        /// </summary>
        string Value { get;}
    }
}

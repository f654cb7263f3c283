namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    /// <summary>
    /// Indicate the result port whether need or not show the token tables.
    /// </summary>
    public interface ITokenProcessTestResult
    {
        /// <summary>
        /// Tells the result view whether to show the token tables.
        /// </summary>
        bool IsNeedProceessing { get;}
    }
}

using System;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    /// <summary>
    /// A result identified by its label.
    /// </summary>
    public interface ILabelTestResultPMs : ITestResult, IDisposable
    {
        /// <summary>
        /// Gets the label.
        /// </summary>
        /// <value>The label.</value>
        string Label { get; }
    }
}

using System;
using System.Collections;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    /// <summary>
    /// A table result holding an untyped list of items.
    /// </summary>
    public interface ITreeDataTableTestResult : ITestResult, IDisposable
    {
        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>The items.</value>
        IList Items { get; }
    }
}

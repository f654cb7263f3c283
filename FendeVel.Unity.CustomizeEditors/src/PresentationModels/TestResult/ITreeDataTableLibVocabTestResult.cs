using System;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    /// <summary>
    /// A table result with a name for its third column and a flag for fuzzy entries.
    /// </summary>
    public interface ITreeDataTableLibVocabTestResult : ITestResult, IDisposable
    {
        /// <summary>
        /// Gets the name of the third column.
        /// </summary>
        /// <value>The name of the third column.</value>
        string ThirdColumnName { get; }

        /// <summary>
        /// Gets a value indicating whether [contains fuzzy].
        /// </summary>
        /// <value><c>true</c> if [contains fuzzy]; otherwise, <c>false</c>.</value>
        bool ContainsFuzzy { get; }
    }
}

using System;
using System.Collections.Generic;
using FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult;
namespace FendeVel.Unity.CustomizeEditors.PresentationModels.TestResult
{
    /// <summary>
    /// A result with a pattern tree whose selected pattern can be navigated.
    /// </summary>
    public interface IPatternNavigableTestResult : ITestResult, IDisposable
    {
        bool IsUseOverallScore { get; }
        PatternTreeViewPM PatternTreePM { get; }
        PatternTreeViewItemPM SelectedPatternPM { get; set; }
        /// <summary>
        /// Gets the result list.
        /// </summary>
        /// <value>The result list.</value>
        /// <remarks>
        /// the key is correspond the third columns in the result list.
        /// the value is correspond the second columns in the result list.
        /// </remarks>
        IList<KeyValuePair<string, string>> ResultList { get; }
        /// <summary>
        /// Gets a boolean value indicate whether need or not need the navi panel.
        /// </summary>
        bool IsNeedNaviPanel { get;}
    }
}

/*
 * Holds what the extraction tree shows at an iteration's root: a header, the 1-based iteration
 * number as PatternIndex, a summary of substrings and patterns, and the word runs with their
 * statuses, stored in RunsText inherited from PatternContentBase.
 */
using FendeVel.Unity.CustomizeEditors.Objects;
using System.Collections.Generic;

namespace FendeVel.Unity.CustomizeEditors.Views.TestingView.TestResult
{
    public class PatternExtractionIntroContent : PatternContentBase
    {
        public string Header { get; private set; }
        public int PatternIndex { get; private set; }
        public string SummaryInfo { get; private set; }

        public PatternExtractionIntroContent(string name, string header, int patternIndex, string summaryInfo, IList<KeyValuePair<string, WordRunStatus>> runsText)
            : base(name, typeof(PatternExtractionIntroContent).ToString())
        {
            this.Header = header;
            PatternIndex = patternIndex;
            SummaryInfo = summaryInfo;
            RunsText = runsText;
        }
    }
}

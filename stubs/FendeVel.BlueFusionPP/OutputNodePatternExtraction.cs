// Stand-in for the native definition engine wrapper: OutputNodePatternExtraction, what an extraction found in the input.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodePatternExtraction : Output
    {
        public string Input() { return input; }
        /// <summary>One pass over the input: every word a run that nothing was extracted from.</summary>
        public IList<OutputExtractionIteration> Result() { var it = new OutputExtractionIteration(); uint i = 0; foreach (var w in Words) { int at = input.IndexOf(w, (int)i, System.StringComparison.Ordinal); it.wordRuns.Add(new OutputExtractionPatternWordRun { startIndex = (uint)at, endIndex = (uint)(at + w.Length), status = OutputExtractionPatternWordRunStatus.UAREA_WORD_RUN_UNCONSIDERED }); i = (uint)(at + w.Length); } return new List<OutputExtractionIteration> { it }; }
    }
}

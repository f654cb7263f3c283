// Stand-in for the native definition engine wrapper: OutputExtractionIteration, one pass of an extraction.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputExtractionIteration
    {
        public List<OutputExtractionPatternPhrase> phrases = new List<OutputExtractionPatternPhrase>();
        public List<OutputExtractionPatternWordRun> wordRuns = new List<OutputExtractionPatternWordRun>();
    }
}

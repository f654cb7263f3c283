// Stand-in for the native definition engine wrapper: OutputExtractionPatternPhrase, a phrase an extraction pattern matched.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputExtractionPatternPhrase
    {
        public string matchedString = string.Empty;
        public int pattern;
        public List<OutputSolution> solutions = new List<OutputSolution>();
    }
}

// Stand-in for the native definition engine wrapper: OutputNodePatternParse, the parse solutions of the input.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodePatternParse : Output
    {
        public bool DidNotRun() { return input.Length == 0; }
        public bool Abandoned() { return false; }
        /// <summary>No solution: the stand-in holds no grammar rules to parse with.</summary>
        public List<OutputSolution> Result() { return new List<OutputSolution>(); }
    }
}

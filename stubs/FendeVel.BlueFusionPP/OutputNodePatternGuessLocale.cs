// Stand-in for the native definition engine wrapper: OutputNodePatternGuessLocale, the locale patterns the input matched.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodePatternGuessLocale : Output
    {
        public bool DidNotRun() { return input.Length == 0; }
        public bool Abandoned() { return false; }
        public IList<OutputPatternLocaleGuessStruct> Result() { return new List<OutputPatternLocaleGuessStruct>(); }
        public bool Changed() { return Result().Count > 0; }
        public bool UseOverallScore() { return false; }
        public int PatternOverallScore() { return 0; }
    }
}

// Stand-in for the native definition engine wrapper: OutputPatternPhraseLocaleGuessStruct, a phrase a locale pattern matched.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputPatternPhraseLocaleGuessStruct
    {
        public string Phrase = string.Empty;
        public List<OutputSolution> Solutions = new List<OutputSolution>();
    }
}

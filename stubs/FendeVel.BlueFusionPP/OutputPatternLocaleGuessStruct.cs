// Stand-in for the native definition engine wrapper: OutputPatternLocaleGuessStruct, what one locale pattern node found.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputPatternLocaleGuessStruct
    {
        public int NodeIndexInGroup;
        public int Score;
        public List<OutputPatternPhraseLocaleGuessStruct> Phrases = new List<OutputPatternPhraseLocaleGuessStruct>();
    }
}

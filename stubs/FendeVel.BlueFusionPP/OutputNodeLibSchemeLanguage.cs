// Stand-in for the native definition engine wrapper: OutputNodeLibSchemeLanguage, the n-grams of the input.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeLibSchemeLanguage : Output
    {
        public List<OutputNgram> Result() { return OutputGroupLibSchemeLanguage.Ngrams(input); }
    }
}

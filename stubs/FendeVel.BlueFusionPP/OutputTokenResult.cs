// Stand-in for the native definition engine wrapper: OutputTokenResult, the tokens an input was mapped to.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputTokenResult
    {
        public string Input = string.Empty;
        public List<OutputTokenPair> TokenArray = new List<OutputTokenPair>();
    }
}

// Stand-in for the native definition engine wrapper: OutputMultiOutputTransform, a word and its speller suggestions.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputMultiOutputTransform
    {
        public string In = string.Empty;
        public int Rule;
        public List<OutputSuggestion> Suggestions = new List<OutputSuggestion>();
    }
}

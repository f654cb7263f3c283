// Stand-in for the native definition engine wrapper: OutputGroupLibSchemeLanguage, the n-gram score of the input.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputGroupLibSchemeLanguage : Output
    {
        public int GetRawScore() { int s = 0; foreach (var n in GetResult()) s += n.Weight; return s; }
        public List<OutputNgram> GetResult() { return Ngrams(input); }
        /// <summary>The distinct words of the input as unigrams with their frequencies (weight 0: the stand-in holds no language scheme).</summary>
        internal static List<OutputNgram> Ngrams(string text) { var l = new List<OutputNgram>(); foreach (var w in text.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)) { var n = l.Find(x => x.Ngram == w); if (n == null) l.Add(new OutputNgram { Ngram = w, Frequency = 1 }); else n.Frequency++; } return l; }
    }
}

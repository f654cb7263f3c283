// Stand-in for the native definition engine wrapper: OutputNodeMatchcodeLayout, the matchcodes of the input.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeMatchcodeLayout : Output
    {
        private readonly List<OutputMatchcodeStringPair> result = new List<OutputMatchcodeStringPair>();
        /// <summary>One matchcode: the upper-cased input words without spaces, the words as its inputs.</summary>
        protected override void Build() { var p = new OutputMatchcodeStringPair { rule = 0, passed = true, unencoded = string.Join(string.Empty, Words).ToUpperInvariant(), score = 100 }; p.encoded = p.unencoded; foreach (var w in Words) { p.inputs.Add(w); p.tokens.Add(w.ToUpperInvariant()); } result.Add(p); }
        public List<OutputMatchcodeStringPair> Matchcodes() { return result; }
        public uint Rules() { return 1; }
        public bool ShowOnlyPassed() { return false; }
        public bool SkipDefaultRule() { return false; }
    }
}

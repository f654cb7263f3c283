// Stand-in for the native definition engine wrapper: OutputNodeSpeller, each word and its speller suggestions.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeSpeller : Output
    {
        private readonly List<OutputMultiOutputTransform> result = new List<OutputMultiOutputTransform>();
        protected override void Build() { foreach (var w in Words) result.Add(new OutputMultiOutputTransform { In = w, Rule = 0 }); }
        public List<OutputMultiOutputTransform> Result() { return result; }
        public uint Rules() { return 1; }
        public bool SkipDefaultRule() { return false; }
        public bool Changed(int rule) { return result.Exists(r => r.Rule == rule && r.Suggestions.Count > 0); }
    }
}

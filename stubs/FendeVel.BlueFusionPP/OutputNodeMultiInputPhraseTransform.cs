// Stand-in for the native definition engine wrapper: OutputNodeMultiInputPhraseTransform, the phrase each rule made of the input.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeMultiInputPhraseTransform : Output
    {
        private readonly List<OutputPhraseTransform> result = new List<OutputPhraseTransform>();
        protected override void Build() { result.Add(new OutputPhraseTransform { In = input, Out = input, Rule = 0, Score = 100 }); }
        public List<OutputPhraseTransform> Result() { return result; }
        public uint Rules() { return 1; }
        public bool SkipDefaultRule() { return false; }
        public bool Changed(int rule) { return result.Exists(r => r.Rule == rule && r.In != r.Out); }
    }
}

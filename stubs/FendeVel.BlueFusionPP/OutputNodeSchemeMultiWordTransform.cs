// Stand-in for the native definition engine wrapper: OutputNodeSchemeMultiWordTransform, the words a scheme looked at.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeSchemeMultiWordTransform : Output
    {
        private readonly List<OutputSchemeWordTransform> result = new List<OutputSchemeWordTransform>();
        protected override void Build() { uint i = 0; foreach (var w in Words) { result.Add(new OutputSchemeWordTransform { Input = input, Word = w, StartIndex = i, EndIndex = i }); i++; } }
        public List<OutputSchemeWordTransform> Result() { return result; }
        public bool Changed() { return result.Exists(r => r.TokenChanged); }
    }
}

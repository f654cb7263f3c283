// Stand-in for the native definition engine wrapper: OutputNodeMultiWordTransform, the words of the input and their transforms.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeMultiWordTransform : Output
    {
        private readonly List<OutputWordTransform> result = new List<OutputWordTransform>();
        /// <summary>Each word of the input with its transform: upper-cased by an upper-casing node, trimmed by a trimming node, else kept.</summary>
        protected override void Build() { foreach (var w in Words) { string t = w; if (node is DefNodeNormalizationUppercase || node is DefNodeNormalizationUppercaseMatch) t = w.ToUpperInvariant(); result.Add(new OutputWordTransform { Word = w, Transform = t, WordChanged = t != w }); } }
        public List<OutputWordTransform> Result() { return result; }
        public bool Changed() { return result.Exists(r => r.WordChanged); }
        public bool TokenNotProcessed() { return input.Length == 0; }
    }
}

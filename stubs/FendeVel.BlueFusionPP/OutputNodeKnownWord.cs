// Stand-in for the native definition engine wrapper: OutputNodeKnownWord, each word and whether a scheme knows it.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeKnownWord : Output
    {
        private readonly List<KnownWord> result = new List<KnownWord>();
        protected override void Build() { foreach (var w in Words) result.Add(new KnownWord { Word = w, Transform = w, Found = false }); }
        public List<KnownWord> Result() { return result; }
        public bool Changed() { return result.Exists(k => k.Found); }
    }
}

// Stand-in for the native definition engine wrapper: OutputNodeLibVocab, the categories a vocabulary gave each word.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeLibVocab : Output
    {
        private readonly List<OutputWordVocabStruct> result = new List<OutputWordVocabStruct>();
        /// <summary>Each input word, normalised to upper case, with no categories (the stand-in holds no vocabulary entries).</summary>
        protected override void Build() { foreach (var w in Words) result.Add(new OutputWordVocabStruct { word = w, normWord = w.ToUpperInvariant() }); }
        public List<OutputWordVocabStruct> Result() { return result; }
        public bool Changed() { return result.Exists(r => r.arr.Count > 0); }
        public bool ShowNormalized() { return true; }
        public bool UseLikelihoods() { return true; }
        public bool TokenNotProcessed() { return input.Length == 0; }
    }
}

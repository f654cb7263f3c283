// Stand-in for the native definition engine wrapper: OutputNodeMultiStrings, each input word and the strings it became.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeMultiStrings : Output
    {
        public List<KeyValuePair<string, System.Collections.Specialized.StringCollection>> Result() { var l = new List<KeyValuePair<string, System.Collections.Specialized.StringCollection>>(); foreach (var w in Words) { var c = new System.Collections.Specialized.StringCollection(); c.Add(w); l.Add(new KeyValuePair<string, System.Collections.Specialized.StringCollection>(w, c)); } return l; }
        public bool Changed() { return false; }
        public bool TokenNotProcessed() { return input.Length == 0; }
    }
}

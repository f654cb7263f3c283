// Stand-in for the native definition engine wrapper: DefNodeTokenConcatenator, the token concatenator node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeTokenConcatenator : DefNode
    {
        public System.Collections.Specialized.StringCollection GetTokenOrder() { var c = Read<System.Collections.Specialized.StringCollection>("TokenOrder"); if (c == null) { c = new System.Collections.Specialized.StringCollection(); var d = GetDefinition(); if (d != null) foreach (var t in d.GetDatatype().GetTokens()) c.Add(t.GetName()); } return c; }
        public void SetTokenOrder(System.Collections.Specialized.StringCollection order) { Keep("TokenOrder", order); }
        public bool GetSeparatorFlag(string token) { return Read("SepFlag:" + token, false); }
        public string GetSeparatorString(string token) { return Read("Sep:" + token, " "); }
        public void SetSeparatorFlag(string token, bool used) { Keep("SepFlag:" + token, used); }
        public void SetSeparatorString(string token, string separator) { Keep("Sep:" + token, separator); }
    }
}

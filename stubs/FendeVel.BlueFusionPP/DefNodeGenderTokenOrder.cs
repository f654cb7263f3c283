// Stand-in for the native definition engine wrapper: DefNodeGenderTokenOrder, the gender token order node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeGenderTokenOrder : DefNode
    {
        public System.Collections.Specialized.StringCollection GetTokenOrder() { var c = Read<System.Collections.Specialized.StringCollection>("TokenOrder"); if (c == null) { c = new System.Collections.Specialized.StringCollection(); var d = GetDefinition(); if (d != null) foreach (var t in d.GetDatatype().GetTokens()) c.Add(t.GetName()); } return c; }
        public void SetTokenOrder(System.Collections.Specialized.StringCollection order) { Keep("TokenOrder", order); }
        public bool GetStopFlag(string token) { return Read("Stop:" + token, false); }
        public void SetStopFlag(string token, bool stop) { Keep("Stop:" + token, stop); }
    }
}

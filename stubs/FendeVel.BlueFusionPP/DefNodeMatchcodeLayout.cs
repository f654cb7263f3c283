// Stand-in for the native definition engine wrapper: DefNodeMatchcodeLayout, the matchcode layout node.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeMatchcodeLayout : DefNode
    {
        public List<string> TokenOrder() { var l = new List<string>(); var d = GetDefinition(); if (d != null) foreach (var t in d.GetDatatype().GetTokens()) l.Add(t.GetName()); return l; }
        public Dictionary<string, List<StartEndPair>> Positions() { var p = Read<Dictionary<string, List<StartEndPair>>>("Positions"); if (p == null) { p = new Dictionary<string, List<StartEndPair>>(); foreach (var t in TokenOrder()) p[t] = new List<StartEndPair>(); Keep("Positions", p); } return p; }
        public void SetAllAutomatic() { foreach (var l in Positions().Values) l.Clear(); }
    }
}

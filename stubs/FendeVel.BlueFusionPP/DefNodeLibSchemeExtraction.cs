// Stand-in for the native definition engine wrapper: DefNodeLibSchemeExtraction, a scheme extraction node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibSchemeExtraction : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
        public bool GetCaseSensFlag() { return Read("CaseSens", false); }
        public void SetCaseSensFlag(bool flag) { Keep("CaseSens", flag); }
        public System.Collections.Specialized.StringCollection AllTokens() { var c = new System.Collections.Specialized.StringCollection(); var d = GetDefinition(); if (d != null) foreach (var t in d.GetDatatype().GetTokens()) c.Add(t.GetName()); return c; }
        public string GetToken() { return Read("Token", string.Empty); }
        public void SetToken(string token) { Keep("Token", token); }
        protected override Output CreateOutput() { return new OutputNodeSchemeMultiWordTransform(); }
    }
}

// Stand-in for the native definition engine wrapper: DefNodePatternIdentification, a grammar identification node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodePatternIdentification : DefNode
    {
        public string GetGrammar() { return Read("Library", string.Empty); }
        public void SetGrammar(string grammar) { Keep("Library", grammar); }
        public override bool CanTakeLibrary() { return true; }
        public string GetRootCategory() { return Read("RootCategory", string.Empty); }
        public void SetRootCategory(string category) { Keep("RootCategory", category); }
        public AbbrevDescDictionary AllCategoriesFromGrammar(string grammar) { return Vault.Instance().CategoriesOf(grammar); }
        public ParameterParseOptimization GetParameters() { var p = Read<ParameterParseOptimization>("Parameters"); if (p == null) { p = new ParameterParseOptimization(); Keep("Parameters", p); } return p; }
        public string GetSoughtCategory() { return Read("SoughtCategory", string.Empty); }
        public bool GetStopFlag() { return Read("Stop", false); }
        public bool GetElementFlag() { return Read("Element", false); }
        public void SetElementFlag(bool flag) { Keep("Element", flag); }
        public uint GetWeight() { return Read("Weight", 0u); }
        public AbbrevDescDictionary AllIdentities() { return Vault.Instance().CategoriesOf(Read("Library", string.Empty)); }
        public string GetIdentity() { return Read("Identity", string.Empty); }
        public void Set(string grammar, string rootCategory, string soughtCategory, bool element, string identity, uint weight, bool stop) { Keep("Library", grammar); Keep("RootCategory", rootCategory); Keep("SoughtCategory", soughtCategory); Keep("Element", element); Keep("Identity", identity); Keep("Weight", weight); Keep("Stop", stop); }
    }
}

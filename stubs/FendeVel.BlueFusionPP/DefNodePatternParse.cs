// Stand-in for the native definition engine wrapper: DefNodePatternParse, a grammar parse node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodePatternParse : DefNode
    {
        public string GetGrammar() { return Read("Library", string.Empty); }
        public void SetGrammar(string grammar) { Keep("Library", grammar); }
        public override bool CanTakeLibrary() { return true; }
        public string GetRootCategory() { return Read("RootCategory", string.Empty); }
        public void SetRootCategory(string category) { Keep("RootCategory", category); }
        public AbbrevDescDictionary AllCategoriesFromGrammar(string grammar) { return Vault.Instance().CategoriesOf(grammar); }
        public ParameterParseOptimization GetParameters() { var p = Read<ParameterParseOptimization>("Parameters"); if (p == null) { p = new ParameterParseOptimization(); Keep("Parameters", p); } return p; }
    }
}

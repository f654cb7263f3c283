// Stand-in for the native definition engine wrapper: DefNodePatternExtraction, a grammar pattern extraction node.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class DefNodePatternExtraction : DefNode
    {
        public string GetGrammar() { return Read("Library", string.Empty); }
        public void SetGrammar(string grammar) { Keep("Library", grammar); }
        public override bool CanTakeLibrary() { return true; }
        public string GetRootCategory() { return Read("RootCategory", string.Empty); }
        public void SetRootCategory(string category) { Keep("RootCategory", category); }
        public AbbrevDescDictionary AllCategoriesFromGrammar(string grammar) { return Vault.Instance().CategoriesOf(grammar); }
        public ParameterParseOptimization GetParameters() { var p = Read<ParameterParseOptimization>("Parameters"); if (p == null) { p = new ParameterParseOptimization(); Keep("Parameters", p); } return p; }
        public System.Collections.Specialized.StringCollection AllTokens() { var c = new System.Collections.Specialized.StringCollection(); var d = GetDefinition(); if (d != null) foreach (var t in d.GetDatatype().GetTokens()) c.Add(t.GetName()); return c; }
        public bool GetElementFlag() { return Read("Element", false); }
        public void SetElementFlag(bool flag) { Keep("Element", flag); }
        public uint GetWeight() { return Read("Weight", 0u); }
        public uint GetMaxMatches() { return Read("MaxMatches", 0u); }
        public List<SoughtCategoryTokenStruct> GetSoughtCategories() { return Read("Sought", new List<SoughtCategoryTokenStruct>()); }
        public void Set(string grammar, string rootCategory, List<SoughtCategoryTokenStruct> sought, bool element, uint weight, uint maxMatches) { Keep("Library", grammar); Keep("RootCategory", rootCategory); Keep("Sought", sought); Keep("Element", element); Keep("Weight", weight); Keep("MaxMatches", maxMatches); }
    }
}

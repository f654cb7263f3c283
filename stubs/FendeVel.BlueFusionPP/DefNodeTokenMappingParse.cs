// Stand-in for the native definition engine wrapper: DefNodeTokenMappingParse, the parse token mapping node.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeTokenMappingParse : DefNode
    {
        public AbbrevDescDictionary AllCategories() { return Vault.Instance().CategoriesOf(Read("Library", string.Empty)); }
        public List<string> AllNoSolCategories() { var l = new List<string>(); foreach (var a in AllCategories().GetArray()) l.Add(a.Abbreviation); return l; }
        public string GetDefaultToken() { return Read("DefaultToken", string.Empty); }
        public void SetDefaultToken(string token) { Keep("DefaultToken", token); }
        public List<string> GetExcludedCategories() { var l = Read<List<string>>("Excluded"); if (l == null) { l = new List<string>(); Keep("Excluded", l); } return l; }
        public void ExcludeCategory(string category) { if (!GetExcludedCategories().Contains(category)) GetExcludedCategories().Add(category); }
        public void IncludeCategory(string category) { GetExcludedCategories().Remove(category); }
        public void RemoveAllExcludedCategories() { GetExcludedCategories().Clear(); }
        public List<NoSolutionTokenMapStruct> GetNoSolutionTokens() { return Read("NoSolution", new List<NoSolutionTokenMapStruct>()); }
        public void SetNoSolutionTokens(List<NoSolutionTokenMapStruct> maps) { Keep("NoSolution", maps); }
        public void AddNoSolutionToken(string token) { var l = new List<NoSolutionTokenMapStruct>(GetNoSolutionTokens()); l.Add(new NoSolutionTokenMapStruct(token)); Keep("NoSolution", l); }
        public void RemoveNoSolutionToken(string token) { var l = new List<NoSolutionTokenMapStruct>(GetNoSolutionTokens()); l.RemoveAll(m => m.GetToken() == token); Keep("NoSolution", l); }
        public List<TokenMapStruct> GetTokens() { return Read("Tokens", new List<TokenMapStruct>()); }
        public void SetTokens(List<TokenMapStruct> maps) { Keep("Tokens", maps); }
        public Dictionary<string, SeparatorInfo> GetSeparatorInfo() { return Read("Separators", new Dictionary<string, SeparatorInfo>()); }
        public void SetSeparatorInfo(Dictionary<string, SeparatorInfo> separators) { Keep("Separators", separators); }
    }
}

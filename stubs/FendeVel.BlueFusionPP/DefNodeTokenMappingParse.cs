// Stand-in for the native definition engine wrapper: DefNodeTokenMappingParse, the parse token mapping node.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeTokenMappingParse : DefNode
    {
        public AbbrevDescDictionary AllCategories() { return Vault.Instance().CategoriesOf(Read("Library", string.Empty)); }
        public AbbrevDescDictionary AllNoSolCategories() { return AllCategories(); }
        public string GetDefaultToken() { return Read("DefaultToken", string.Empty); }
        public void SetDefaultToken(string token) { Keep("DefaultToken", token); }
        /// <summary>Each category the node has been told about, and whether it is excluded (true) or included (false).</summary>
        public Dictionary<string, bool> GetExcludedCategories() { var d = Read<Dictionary<string, bool>>("Excluded"); if (d == null) { d = new Dictionary<string, bool>(); Keep("Excluded", d); } return d; }
        public void ExcludeCategory(string category) { GetExcludedCategories()[category] = true; }
        public void IncludeCategory(string category) { GetExcludedCategories()[category] = false; }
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

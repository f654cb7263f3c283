// Stand-in for the native definition engine wrapper: NoSolutionTokenMapStruct, the categories mapped to a token when no parse solution is found.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class NoSolutionTokenMapStruct
    {
        private readonly string token;
        private readonly List<CategoryMaxWords> items;
        public NoSolutionTokenMapStruct(string token) : this(token, new List<CategoryMaxWords>()) { }
        public NoSolutionTokenMapStruct(string token, List<CategoryMaxWords> items) { this.token = token; this.items = items; }
        public string GetToken() { return token; }
        public List<CategoryMaxWords> GetArray() { return items; }
    }
}

// Stand-in for the native definition engine wrapper: TokenMapStruct, the categories mapped to a token.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class TokenMapStruct
    {
        private readonly string token;
        private readonly System.Collections.Specialized.StringCollection categories;
        public TokenMapStruct(string token, System.Collections.Specialized.StringCollection categories) { this.token = token; this.categories = categories; }
        public string GetToken() { return token; }
        public List<string> GetArray() { var l = new List<string>(); foreach (string c in categories) l.Add(c); return l; }
    }
}

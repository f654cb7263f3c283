// Stand-in for the native definition engine wrapper: Datatype, a data type with its named tokens.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class Datatype
    {
        private readonly List<Token> tokens = new List<Token>();
        private string name = string.Empty;

        public string GetName() { return name; }
        public void SetName(string newName) { name = newName; }
        public List<Token> GetTokens() { return tokens; }
        public void AddToken(string tokenName) { tokens.Add(new Token(tokenName)); }
    }
}

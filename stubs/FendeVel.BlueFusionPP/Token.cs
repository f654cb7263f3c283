// Stand-in for the native definition engine wrapper: Token, one named token of a data type.
namespace FendeVel.BlueFusionPP
{
    public partial class Token
    {
        private string name;
        public Token(string name) { this.name = name; }
        public string GetName() { return name; }
    }
}

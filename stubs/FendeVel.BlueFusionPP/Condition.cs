// Stand-in for the native definition engine wrapper: Condition, one condition of a token combination rule.
namespace FendeVel.BlueFusionPP
{
    public partial class Condition
    {
        public Condition(string token, string abbr, Likelihood like, bool negate) { this.token = token; this.abbr = abbr; this.like = like; this.negate = negate; }
        public string token;
        public string abbr;
        public Likelihood like;
        public bool negate;
    }
}

/*
 * Immutable record of a token with its abbreviation, description, integer likelihood and negate
 * flag, all set once by the constructor.
 */
namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class ConditionInfo
    {
        public ConditionInfo(string token, string abbr, string desc, int likelihood, bool negate)
        {
            Token = token;
            Abbr = abbr;
            Desc = desc;
            Likelihood = likelihood;
            Negate = negate;
        }

        public string Token { get; private set; }

        public string Abbr { get; private set; }

        public string Desc { get; private set; }

        public int Likelihood { get; private set; }

        public bool Negate { get; private set; }
    }
}

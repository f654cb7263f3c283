// Stand-in for the native definition engine wrapper: LanguageRegexLikelihood, the likelihood of a regex language guess.
namespace FendeVel.BlueFusionPP
{
    public enum LanguageRegexLikelihood
    {
        UnsetLanguageRegexLikelihood = -1,
        Low = 0,
        Medium,
        High
    }
}

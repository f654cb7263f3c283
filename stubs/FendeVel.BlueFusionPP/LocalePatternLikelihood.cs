// Stand-in for the native definition engine wrapper: LocalePatternLikelihood, the likelihood of a locale pattern.
namespace FendeVel.BlueFusionPP
{
    public enum LocalePatternLikelihood
    {
        DefaultLocalePatternLikelihood = 0,
        Low,
        Medium,
        High
    }
}

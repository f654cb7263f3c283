// Stand-in for the native definition engine wrapper: ScoringBias, the language scoring bias.
namespace FendeVel.BlueFusionPP
{
    public enum ScoringBias
    {
        None = 0,
        Low,
        Medium,
        High
    }
}

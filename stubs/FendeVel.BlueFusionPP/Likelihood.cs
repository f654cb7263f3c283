// Stand-in for the native definition engine wrapper: Likelihood, how likely a category is.
namespace FendeVel.BlueFusionPP
{
    public enum Likelihood
    {
        UnsetLikelihood = -1,
        VeryLow = 0,
        Low = 1,
        Medium = 2,
        High = 3,
        VeryHigh = 4,
        Very_Low = VeryLow,
        Very_High = VeryHigh
    }
}

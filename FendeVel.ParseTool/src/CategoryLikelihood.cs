namespace FendeVel.ParseTool
{
    /// <summary>
    /// Likelihood of a word's category or a grammar rule; the values are the ones the engine's
    /// likelihood names are asked for (10, 30, 50, 70, 90).
    /// </summary>
    public enum CategoryLikelihood
    {
        Unknown = 0,
        VeryLow = 10,
        Low = 30,
        Medium = 50,
        High = 70,
        VeryHigh = 90
    }
}

// Stand-in for the native definition engine wrapper: OutputNodeGuessLocaleScoring, the locale scores of the input.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeGuessLocaleScoring : Output
    {
        public double GetLangScore() { return 0; }
        public double GetRegexScore() { return 0; }
        public double GetWordAnalysisScore() { return 0; }
        public double GetWeightedLangScore() { return 0; }
        public double GetWeightedRegexScore() { return 0; }
        public double GetWeightedWordAnalysisScore() { return 0; }
        public double GetCombinedScore() { return GetWeightedLangScore() + GetWeightedRegexScore() + GetWeightedWordAnalysisScore(); }
    }
}

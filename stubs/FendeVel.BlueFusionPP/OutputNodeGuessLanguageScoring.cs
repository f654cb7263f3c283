// Stand-in for the native definition engine wrapper: OutputNodeGuessLanguageScoring, the language scores of the input.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeGuessLanguageScoring : Output
    {
        public string GetInput() { return input; }
        public double GetNGramScore() { return 0; }
        public double GetRegexScore() { return 0; }
        public double GetCombinedScore() { return GetNGramScore() + GetRegexScore(); }
    }
}

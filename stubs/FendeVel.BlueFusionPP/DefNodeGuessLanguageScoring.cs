// Stand-in for the native definition engine wrapper: DefNodeGuessLanguageScoring, the language guess scoring node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeGuessLanguageScoring : DefNode
    {
        public ScoringBias GetScoringBias() { return Read("Bias", (ScoringBias)0); }
        public void SetScoringBias(ScoringBias bias) { Keep("Bias", bias); }
    }
}

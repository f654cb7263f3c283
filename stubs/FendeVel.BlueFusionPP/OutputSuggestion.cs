// Stand-in for the native definition engine wrapper: OutputSuggestion, one speller suggestion with its prior weight and score.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputSuggestion
    {
        public string Out = string.Empty;
        public double Prewt;
        public double Score;
    }
}

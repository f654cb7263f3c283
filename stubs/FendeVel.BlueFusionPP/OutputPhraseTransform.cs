// Stand-in for the native definition engine wrapper: OutputPhraseTransform, a phrase and what one rule made of it.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputPhraseTransform
    {
        public string In = string.Empty, Out = string.Empty;
        public int Rule;
        public double Score;
        public bool Skipped;
    }
}

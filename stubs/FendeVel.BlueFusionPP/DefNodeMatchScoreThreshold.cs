// Stand-in for the native definition engine wrapper: DefNodeMatchScoreThreshold, the match score threshold node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeMatchScoreThreshold : DefNode
    {
        public double Threshold() { return Read("Threshold", 0.0); }
        public void Threshold(double threshold) { Keep("Threshold", threshold); }
    }
}

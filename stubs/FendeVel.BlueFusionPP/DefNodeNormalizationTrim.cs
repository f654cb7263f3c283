// Stand-in for the native definition engine wrapper: DefNodeNormalizationTrim, the trimming node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeNormalizationTrim : DefNode
    {
        public bool GetAutomaticTrimming() { return Read("Trim", true); }
        public void SetAutomaticTrimming(bool trim) { Keep("Trim", trim); }
    }
}

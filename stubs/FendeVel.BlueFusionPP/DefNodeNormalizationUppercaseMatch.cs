// Stand-in for the native definition engine wrapper: DefNodeNormalizationUppercaseMatch, an uppercasing node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeNormalizationUppercaseMatch : DefNode
    {
        public bool GetAutomaticUppercasing() { return Read("Uppercase", true); }
        public void SetAutomaticUppercasing(bool upper) { Keep("Uppercase", upper); }
    }
}

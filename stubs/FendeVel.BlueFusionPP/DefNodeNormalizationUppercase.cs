// Stand-in for the native definition engine wrapper: DefNodeNormalizationUppercase, an uppercasing node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeNormalizationUppercase : DefNode
    {
        public bool GetAutomaticUppercasing() { return Read("Uppercase", true); }
        public void SetAutomaticUppercasing(bool upper) { Keep("Uppercase", upper); }
    }
}

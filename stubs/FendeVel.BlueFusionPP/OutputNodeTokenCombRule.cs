// Stand-in for the native definition engine wrapper: OutputNodeTokenCombRule, whether the input met one token combination rule.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputNodeTokenCombRule : Output
    {
        public bool Satisfied() { return false; }
    }
}

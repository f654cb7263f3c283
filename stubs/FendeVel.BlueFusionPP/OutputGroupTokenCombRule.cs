// Stand-in for the native definition engine wrapper: OutputGroupTokenCombRule, the token combination rules the input met.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputGroupTokenCombRule : Output
    {
        public bool AnyUserRuleSatisfied() { return false; }
        public bool SkipDefaultRule() { var g = node as GroupTokenCombRule; return g != null && g.GetSkipDefaultRule(); }
    }
}

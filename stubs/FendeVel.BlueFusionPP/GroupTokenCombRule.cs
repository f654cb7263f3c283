// Stand-in for the native definition engine wrapper: GroupTokenCombRule, the token combination rule group.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupTokenCombRule : Group
    {
        public uint GetDefaultRuleWeight() { return Read("DefaultWeight", 0u); }
        public void SetDefaultRuleWeight(uint weight) { Keep("DefaultWeight", weight); }
        public bool GetSkipDefaultIfRuleApplied() { return Read("SkipIfApplied", false); }
        public void SetSkipDefaultIfRuleApplied(bool skip) { Keep("SkipIfApplied", skip); }
        public bool GetSkipDefaultRule() { return Read("SkipDefault", false); }
        public void SetSkipDefaultRule(bool skip) { Keep("SkipDefault", skip); }
    }
}

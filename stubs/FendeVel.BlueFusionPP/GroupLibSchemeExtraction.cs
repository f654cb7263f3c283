// Stand-in for the native definition engine wrapper: GroupLibSchemeExtraction, a group of LibSchemeExtraction nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibSchemeExtraction : Group
    {
        protected override Output CreateOutput() { return new OutputNodeSchemeMultiWordTransform(); }
    }
}

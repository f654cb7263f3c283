// Stand-in for the native definition engine wrapper: GroupNormalizationMatch, a group of NormalizationMatch nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupNormalizationMatch : Group
    {

    }
}

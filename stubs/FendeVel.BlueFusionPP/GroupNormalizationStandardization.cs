// Stand-in for the native definition engine wrapper: GroupNormalizationStandardization, a group of NormalizationStandardization nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupNormalizationStandardization : Group
    {

    }
}

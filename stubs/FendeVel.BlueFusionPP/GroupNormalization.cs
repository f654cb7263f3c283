// Stand-in for the native definition engine wrapper: GroupNormalization, a group of Normalization nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupNormalization : Group
    {

    }
}

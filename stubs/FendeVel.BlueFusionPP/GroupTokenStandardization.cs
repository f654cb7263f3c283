// Stand-in for the native definition engine wrapper: GroupTokenStandardization, a group of TokenStandardization nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupTokenStandardization : Group
    {

    }
}

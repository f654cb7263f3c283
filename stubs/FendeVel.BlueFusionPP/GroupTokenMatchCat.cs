// Stand-in for the native definition engine wrapper: GroupTokenMatchCat, a group of TokenMatchCat nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupTokenMatchCat : Group
    {

    }
}

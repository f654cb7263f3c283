// Stand-in for the native definition engine wrapper: GroupTokenMatch, a group of TokenMatch nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupTokenMatch : Group
    {

    }
}

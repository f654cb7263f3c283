// Stand-in for the native definition engine wrapper: GroupLibChop, a group of LibChop nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibChop : Group
    {

    }
}

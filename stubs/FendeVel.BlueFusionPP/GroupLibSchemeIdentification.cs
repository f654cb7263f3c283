// Stand-in for the native definition engine wrapper: GroupLibSchemeIdentification, a group of LibSchemeIdentification nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibSchemeIdentification : Group
    {

    }
}

// Stand-in for the native definition engine wrapper: GroupLibSchemeKnownWord, a group of LibSchemeKnownWord nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibSchemeKnownWord : Group
    {

    }
}

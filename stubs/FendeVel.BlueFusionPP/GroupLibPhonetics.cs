// Stand-in for the native definition engine wrapper: GroupLibPhonetics, a group of LibPhonetics nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibPhonetics : Group
    {

    }
}

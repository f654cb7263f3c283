// Stand-in for the native definition engine wrapper: GroupSpeller, a group of Speller nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupSpeller : Group
    {

    }
}

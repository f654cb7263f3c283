// Stand-in for the native definition engine wrapper: GroupPatternIdentification, a group of PatternIdentification nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupPatternIdentification : Group
    {

    }
}

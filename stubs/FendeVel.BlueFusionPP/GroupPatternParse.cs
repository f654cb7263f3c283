// Stand-in for the native definition engine wrapper: GroupPatternParse, a group of PatternParse nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupPatternParse : Group
    {

    }
}

// Stand-in for the native definition engine wrapper: GroupPatternExtraction, a group of PatternExtraction nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupPatternExtraction : Group
    {

    }
}

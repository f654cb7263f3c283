// Stand-in for the native definition engine wrapper: GroupExtraction, a group of Extraction nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupExtraction : Group
    {

    }
}

// Stand-in for the native definition engine wrapper: GroupWordAnalysis, a group of WordAnalysis nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupWordAnalysis : Group
    {

    }
}

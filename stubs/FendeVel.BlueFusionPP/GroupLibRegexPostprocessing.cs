// Stand-in for the native definition engine wrapper: GroupLibRegexPostprocessing, a group of regex postprocessing nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibRegexPostprocessing : Group
    {

    }
}

// Stand-in for the native definition engine wrapper: GroupLibRegexPreprocessing, a group of LibRegexPreprocessing nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibRegexPreprocessing : Group
    {

    }
}

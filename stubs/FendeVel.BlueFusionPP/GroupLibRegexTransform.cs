// Stand-in for the native definition engine wrapper: GroupLibRegexTransform, a group of LibRegexTransform nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibRegexTransform : Group
    {

    }
}

// Stand-in for the native definition engine wrapper: GroupLibRegexKnownPattern, a group of LibRegexKnownPattern nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibRegexKnownPattern : Group
    {

    }
}

// Stand-in for the native definition engine wrapper: GroupLibRegexMatch, a group of LibRegexMatch nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibRegexMatch : Group
    {

    }
}

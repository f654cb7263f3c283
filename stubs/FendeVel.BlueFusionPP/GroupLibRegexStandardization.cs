// Stand-in for the native definition engine wrapper: GroupLibRegexStandardization, a group of regex standardization nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibRegexStandardization : Group
    {

    }
}

// Stand-in for the native definition engine wrapper: GroupLibRegexCategorization, a group of LibRegexCategorization nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibRegexCategorization : Group
    {

    }
}

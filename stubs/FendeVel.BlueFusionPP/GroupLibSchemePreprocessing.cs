// Stand-in for the native definition engine wrapper: GroupLibSchemePreprocessing, a group of LibSchemePreprocessing nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibSchemePreprocessing : Group
    {

    }
}

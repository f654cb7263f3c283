// Stand-in for the native definition engine wrapper: GroupLibVocab, a group of LibVocab nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibVocab : Group
    {

    }
}

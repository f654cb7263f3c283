// Stand-in for the native definition engine wrapper: GroupLibVocabNoise, a group of LibVocabNoise nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibVocabNoise : Group
    {

    }
}

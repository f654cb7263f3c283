// Stand-in for the native definition engine wrapper: GroupLibRegexNormalization, a group of regex normalization nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibRegexNormalization : Group
    {
        public bool GetRemoveEmptyWords() { return Read("RemoveEmpty", false); }
        public void SetRemoveEmptyWords(bool remove) { Keep("RemoveEmpty", remove); }
    }
}

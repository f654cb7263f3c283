// Stand-in for the native definition engine wrapper: GroupLibSchemeMatch, a group of scheme match nodes.
namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibSchemeMatch : Group
    {
        public bool GetSortTokenWords() { return Read("Sort", false); }
        public void SetSortTokenWords(bool sort) { Keep("Sort", sort); }
    }
}

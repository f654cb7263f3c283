// Stand-in for the native definition engine wrapper: DefNodeLibVocab, a vocabulary node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibVocab : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
        public bool GetStopFlag() { return Read("Stop", false); }
        public AbbrevDescDictionary AllCategoriesFromVocab(string vocab) { return Vault.Instance().CategoriesOf(vocab); }
        public bool CanBeFuzzy() { return true; }
        public System.Collections.Specialized.StringCollection GetFuzzyLookupCategories() { return Read("FuzzyCategories", new System.Collections.Specialized.StringCollection()); }
        public bool GetFuzzyLookupFlag() { return Read("Fuzzy", false); }
        public uint GetFuzzyLookupThreshold() { return Read("FuzzyThreshold", 80u); }
        public void Set(string library, bool stop, bool fuzzy, uint threshold, System.Collections.Specialized.StringCollection fuzzyCategories) { Keep("Library", library); Keep("Stop", stop); Keep("Fuzzy", fuzzy); Keep("FuzzyThreshold", threshold); Keep("FuzzyCategories", fuzzyCategories); }
    }
}

// Stand-in for the native definition engine wrapper: DefNodeLibRegexCategorization, a regex categorization node.
namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeLibRegexCategorization : DefNode
    {
        public string GetLibrary() { return Read("Library", string.Empty); }
        public void SetLibrary(string library) { Keep("Library", library); }
        public override bool CanTakeLibrary() { return true; }
        public AbbrevDescDictionary AllCategories() { return Vault.Instance().CategoriesOf(Read("Library", string.Empty)); }
        public bool GetStopFlag() { return Read("Stop", false); }
        public Likelihood GetLikelihood() { return Read("Likelihood", Likelihood.UnsetLikelihood); }
        public string GetCategory() { return Read("Category", string.Empty); }
        public bool UsesLikelihoods() { return true; }
        public void Set(string library, string category, Likelihood likelihood, bool stop) { Keep("Library", library); Keep("Category", category); Keep("Likelihood", likelihood); Keep("Stop", stop); }
    }
}

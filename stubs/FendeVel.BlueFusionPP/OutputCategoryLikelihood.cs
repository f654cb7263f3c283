// Stand-in for the native definition engine wrapper: OutputCategoryLikelihood, a category a vocabulary gave a word.
namespace FendeVel.BlueFusionPP
{
    public partial class OutputCategoryLikelihood
    {
        public string Category = string.Empty, Entity = string.Empty, OriginType = string.Empty;
        public Likelihood Likelihood = Likelihood.UnsetLikelihood;
        public string Fuzzy = string.Empty;
        public int OriginIndex = -1;
        public string GetCategory() { return Category; }
        public string GetEntity() { return Entity; }
        public string GetFuzzy() { return Fuzzy; }
        public Likelihood GetLikelihood() { return Likelihood; }
        public int GetOriginIndex() { return OriginIndex; }
        public string GetOriginType() { return OriginType; }
    }
}

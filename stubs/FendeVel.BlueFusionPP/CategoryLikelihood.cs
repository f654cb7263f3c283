// Stand-in for the native definition engine wrapper: CategoryLikelihood, a default category with its likelihood.
namespace FendeVel.BlueFusionPP
{
    public partial class CategoryLikelihood
    {
        public CategoryLikelihood() { Category = string.Empty; Likelihood = Likelihood.UnsetLikelihood; }
        public string Category { get; private set; }
        public Likelihood Likelihood { get; private set; }
        public string GetCategory() { return Category; }
        public Likelihood GetLikelihood() { return Likelihood; }
        public void Set(string category, Likelihood likelihood) { Category = category; Likelihood = likelihood; }
    }
}

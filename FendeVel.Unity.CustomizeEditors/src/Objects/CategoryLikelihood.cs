/*
 * Immutable pairing of an AbbrevDescInfo category with an integer likelihood, both fixed at
 * construction.
 */
namespace FendeVel.Unity.CustomizeEditors.Objects
{
    public class CategoryLikelihood
    {
        public AbbrevDescInfo Category { get; private set; }

        public int Likelihood { get; private set; }

        public CategoryLikelihood(AbbrevDescInfo category, int likelihood)
        {
            Category = category;
            Likelihood = likelihood;
        }
    }
}

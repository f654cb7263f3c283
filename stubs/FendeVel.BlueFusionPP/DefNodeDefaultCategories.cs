// Stand-in for the native definition engine wrapper: DefNodeDefaultCategories, the node of default categories with their likelihoods.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class DefNodeDefaultCategories : DefNode
    {
        public AbbrevDescDictionary AllCategories() { return Vault.Instance().CategoriesOf(null); }
        public List<CategoryLikelihood> GetList() { var l = Read<List<CategoryLikelihood>>("List"); if (l == null) { l = new List<CategoryLikelihood>(); Keep("List", l); } return l; }
        public CategoryLikelihood Add(int index) { var c = new CategoryLikelihood(); var l = GetList(); l.Insert(System.Math.Min(System.Math.Max(index, 0), l.Count), c); return c; }
        public void Remove(CategoryLikelihood item) { GetList().Remove(item); }
    }
}

// Stand-in for the native definition engine wrapper: GroupLibVocabGender, the vocabulary gender group.
using System.Collections.Generic;

namespace FendeVel.BlueFusionPP
{
    public partial class GroupLibVocabGender : Group
    {
        public AbbrevDescDictionary AllCategories() { return Vault.Instance().CategoriesOf(null); }
        public AbbrevDescDictionary AllGenders() { return Read("Genders", new AbbrevDescDictionary()); }
        public List<CategoryValue> GetAssignments() { return Read("Assignments", new List<CategoryValue>()); }
        public void SetAssignments(List<CategoryValue> assignments) { Keep("Assignments", assignments); }
    }
}

// Stand-in for the native definition engine wrapper: CategoryValue, a category assigned to a value.
namespace FendeVel.BlueFusionPP
{
    public partial class CategoryValue
    {
        public CategoryValue(string category, string value) { Category = category; Value = value; }
        public string Category { get; private set; }
        public string Value { get; private set; }
    }
}
